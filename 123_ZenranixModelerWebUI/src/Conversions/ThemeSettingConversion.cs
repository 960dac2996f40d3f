/*
 * One-time conversion that copies the project's OldTheme setting into the Theme of the Web UI
 * settings part.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.WebUI.Projects;

namespace Zenranix.Modeler.WebUI.Conversions
{
    internal class ThemeSettingConversion : OneTimeConversionBase
    {
        public override string Name
        {
            get { return "ThemeSettingConversion"; }
        }

        public override void Convert(IProject project)
        {
            var webUIpart = project.Settings.GetWebUIPart();
            webUIpart.Theme = project.Settings.OldTheme;
        }
    }
}
