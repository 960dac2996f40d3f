/*
 * Platform handler for that spinner. It keeps Eto's themed spinner drawing and, once base
 * initialization has run, takes its element color from the color scheme.
 */
using Eto.Forms;
using Eto.Forms.ThemedControls;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Progress
{
    [PlatformHandler(typeof(Spinner.ISpinnerHandler))]
    public class SpinnerHandler : ThemedSpinnerHandler, Spinner.ISpinnerHandler
    {
        protected override void Initialize()
        {
            base.Initialize();

            ElementColor = ColorScheme.Controls.Spinner.Foreground;
        }
    }
}
