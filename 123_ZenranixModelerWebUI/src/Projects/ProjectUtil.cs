using System.Linq;
using Zenranix.Modeler.Settings;

namespace Zenranix.Modeler.WebUI.Projects
{
    /// <summary>
    /// The web UI's own look-ups on a project and its settings (the web UI settings part; the
    /// navigation document in ProjectUtil.Navigation.cs).
    /// </summary>
    public static partial class ProjectUtil
    {
        public static WebUIProjectSettingsPart GetWebUIPart(this IProjectSettings projectSettings)
        {
            return projectSettings.SettingsParts.OfType<WebUIProjectSettingsPart>().First();
        }
    }
}
