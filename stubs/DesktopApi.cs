// Stand-in for the host's desktop API (Sdl.Desktop.IntegrationApi): the plug-in's base classes,
// its extension attributes and the running application, with only the members the plug-in uses.
using System;

namespace Sdl.Desktop.IntegrationApi
{
    public abstract class AbstractAction
    {
        protected abstract void Execute();

        // The host runs an action through this.
        public void Run() => Execute();
    }

    public abstract class AbstractRibbonGroup
    {
    }

    public enum DisplayType { Default, ImageOnly }

    public static class ApplicationHost<T> where T : new()
    {
        public static T Application { get; } = new T();
    }
}

namespace Sdl.Desktop.IntegrationApi.Extensions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class RibbonGroupAttribute : Attribute
    {
        public RibbonGroupAttribute(string id) { }
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RibbonGroupLayoutAttribute : Attribute
    {
        public Type LocationByType { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionAttribute : Attribute
    {
        public ActionAttribute(string id) { }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ActionLayoutAttribute : Attribute
    {
        /// <summary>
        /// This stub drops the index, name and isSeparator arguments, unlike the Trados Studio API,
        /// whose attribute keeps them to place the action within its ribbon group.
        /// </summary>
        public ActionLayoutAttribute(Type location, int index, DisplayType displayType, string name, bool isSeparator)
        {
            Location = location;
            DisplayType = displayType;
        }

        public Type Location { get; }
        public DisplayType DisplayType { get; set; }
    }
}
