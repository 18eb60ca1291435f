// Stand-in for the host program: loads the plug-in given as its argument and shows the Home tab,
// with a group for each of the plug-in's ribbon groups there and a button for each of their actions.
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sdl.Desktop.IntegrationApi;
using Sdl.Desktop.IntegrationApi.Extensions;
using Sdl.TranslationStudioAutomation.IntegrationApi.Presentation.DefaultLocations;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        Assembly plugin = Assembly.LoadFrom(args[0]);
        var home = new TabPage("Home");
        var tabs = new TabControl { Dock = DockStyle.Fill };
        tabs.TabPages.Add(home);
        var groups = new FlowLayoutPanel { Dock = DockStyle.Fill };
        home.Controls.Add(groups);
        var tips = new ToolTip();

        foreach (Type group in plugin.GetTypes().Where(t => t.GetCustomAttribute<RibbonGroupLayoutAttribute>()?.LocationByType == typeof(TranslationStudioDefaultRibbonTabs.HomeRibbonTabLocation)))
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Fill };
            var box = new GroupBox { Text = group.GetCustomAttribute<RibbonGroupAttribute>().Name, Size = new Size(200, 100) };
            box.Controls.Add(buttons);
            groups.Controls.Add(box);

            foreach (Type type in plugin.GetTypes().Where(t => typeof(AbstractAction).IsAssignableFrom(t) && t.GetCustomAttribute<ActionLayoutAttribute>()?.Location == group))
            {
                var action = type.GetCustomAttribute<ActionAttribute>();
                var instance = (AbstractAction)Activator.CreateInstance(type);
                var button = new Button { Size = new Size(56, 56), TextImageRelation = TextImageRelation.ImageAboveText };
                button.Image = new Icon(plugin.GetManifestResourceStream(action.Icon + ".ico"), 32, 32).ToBitmap();
                if (type.GetCustomAttribute<ActionLayoutAttribute>().DisplayType != DisplayType.ImageOnly)
                    button.Text = action.Name;
                tips.SetToolTip(button, action.Name + "\n" + action.Description);
                button.Click += (sender, e) => instance.Run();
                buttons.Controls.Add(button);
            }
        }

        var window = new Form { Text = "Studio (stand-in host)", Size = new Size(480, 200) };
        window.Controls.Add(tabs);
        Application.Run(window);
    }
}
