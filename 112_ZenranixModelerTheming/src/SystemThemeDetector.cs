/*
 * An Eto widget that asks its platform handler for the operating system's theme and maps it to an
 * application Theme.
 */
using Eto;
using Eto.Forms;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Theming
{
    [Handler(typeof(IHandler))]
    public class SystemThemeDetector : Widget
    {
        public interface IHandler : Widget.IHandler
        {
            SystemThemeInfo GetThemeInfo();
        }
        /// <summary>
        /// Hides the base Handler with a cast to this widget's own handler interface.
        /// </summary>
        private new IHandler Handler => (IHandler)base.Handler;

        public SystemThemeInfo GetThemeInfo() => Handler.GetThemeInfo();

        public Theme GetMatchingApplicationTheme()
        {
            var themeInfo = GetThemeInfo();
            // Only a dark apps color mode gives Theme.Dark; every other mode yields Theme.Light.
            if (themeInfo.AppsColorMode == OsColorMode.Dark)
            {
                return Theme.Dark;
            }
            else
            {
                return Theme.Light;
            }
        }
    }
}
