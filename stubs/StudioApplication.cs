// Stand-in for the host's automation API (Sdl.TranslationStudioAutomation.IntegrationApi):
// the application with its one editor controller, and the Home tab's location.
using System.Linq;

namespace Sdl.TranslationStudioAutomation.IntegrationApi
{
    public class EditorController
    {
    }
}

namespace Sdl.TranslationStudioAutomation.IntegrationApi.Internal
{
    public class SdlTradosStudioApplication
    {
        private readonly object[] controllers = { new EditorController() };

        public T GetController<T>() => controllers.OfType<T>().FirstOrDefault();
    }
}

namespace Sdl.TranslationStudioAutomation.IntegrationApi.Presentation.DefaultLocations
{
    public static class TranslationStudioDefaultRibbonTabs
    {
        public class HomeRibbonTabLocation
        {
        }
    }
}
