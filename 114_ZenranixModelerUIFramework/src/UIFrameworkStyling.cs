/*
 * Registers default Eto styles for group boxes, progress bars and panels used as progress bar
 * containers. It also holds layout constants that the UI framework shares, such as the default
 * form width, control margin and vertical spacing.
 */
using Zenranix.Modeler.Theming;
using Eto.Drawing;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework
{
    [StylesInitializer(int.MaxValue)]
    public static class UIFrameworkStyling
    {
        public const string PROGRESS_BAR_CONTAINER_STYLE = "ProgressBarContainerStyle";
        public const int DEFAULT_FORM_WIDTH = 640;

        internal const int DEFAULT_CONTROL_MARGIN = 136;
        internal const int VERTICAL_CONTROL_SPACING = 4;

        public static void Init()
        {
#pragma warning disable CS0618 // Type or member is obsolete
            // A null style name applies the style to every GroupBox, not only to controls that
            // carry a named style.
            Style.Add<GroupBox>(null, groupBox =>
            {
                groupBox.Padding = new Padding(8, 4, 8, 8);
            });
            Style.Add<ProgressBar>(null, progressBar =>
            {
                progressBar.Height = 16;
            });
            // Only panels whose Style is set to this name get the padding: 0 horizontally and 4
            // pixels top and bottom.
            Style.Add<Panel>(PROGRESS_BAR_CONTAINER_STYLE, panel =>
            {
                panel.Padding = new Padding(0, VERTICAL_CONTROL_SPACING);
            });
#pragma warning restore CS0618 // Type or member is obsolete
        }
    }
}
