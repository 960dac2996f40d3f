/*
 * Registers three Eto panel styles for a validation indicator. The hidden style makes the panel
 * invisible at a fixed size with left padding, and the error and warning styles make it visible
 * with an error or warning icon at the theme's default icon size.
 */
using Eto;
using Zenranix.Modeler.Theming;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework.Validations {

	[StylesInitializer(int.MaxValue)]
	public static class ValidationStyling {

		public const string VALIDATION_HIDDEN_STYLE = "ValidationHiddenStyle";
		public const string VALIDATION_ERROR_STYLE = "ValidationErrorStyle";
		public const string VALIDATION_WARNING_STYLE = "ValidationWarningStyle";

		public static void Init() {
			Style.Add<Panel>(VALIDATION_HIDDEN_STYLE, panel => {
				panel.Visible = false;
				// The width is the 8-pixel left padding plus the icon width, so the hidden panel
				// reserves the space a shown icon would take.
				panel.Size = new Size(8 + Zenranix.Modeler.Theming.Styling.DEFAULT_ICON_SIZE, Zenranix.Modeler.Theming.Styling.DEFAULT_ICON_SIZE + 8);
				panel.Padding = new Padding(8, 0, 0, 0);
			});

			Style.Add<Panel>(VALIDATION_ERROR_STYLE, panel => {
				panel.Visible = true;
				panel.Content = new ImageView {
					Image = EtoIcons.Error,
					// Images with size 16 are set with size 18 by Eto
					Width = Zenranix.Modeler.Theming.Styling.DEFAULT_ICON_SIZE,
					Height = Zenranix.Modeler.Theming.Styling.DEFAULT_ICON_SIZE,
				};
			});

			Style.Add<Panel>(VALIDATION_WARNING_STYLE, panel => {
				panel.Visible = true;
				panel.Content = new ImageView {
					Image = EtoIcons.Warning,
					// Images with size 16 are set with size 18 by Eto
					Width = Zenranix.Modeler.Theming.Styling.DEFAULT_ICON_SIZE,
					Height = Zenranix.Modeler.Theming.Styling.DEFAULT_ICON_SIZE,
				};
			});
		}
	}
}
