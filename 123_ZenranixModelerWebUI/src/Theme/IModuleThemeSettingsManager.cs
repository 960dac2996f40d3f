/*
 * Reloads module theme settings from a project, returning a Result, and exposes excluded UI
 * contents and two CSS flags.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Widgets;

namespace Zenranix.Modeler.WebUI.Theme
{
    public interface IModuleThemeSettingsManager
    {
        Result Reload(IProject project);
        ExcludedUIContentCollection GetExcludedUIContents();
        void ClearCache();

        bool UseLayeredCss { get; }
        bool PreserveWidgetCss { get; }
    }
}
