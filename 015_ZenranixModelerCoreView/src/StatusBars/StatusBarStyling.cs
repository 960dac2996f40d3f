/*
 * Registers named Eto styles for the status bar: a horizontal bar, padding for the left and right
 * panels, a label text colour, a progress bar and a borderless language drop-down. Colours are
 * read from ColorScheme when a style handler runs. Styling.UseLegacyStyles chooses between the
 * legacy sizes and the themed sizes and colours.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Controls.DropDowns;
using Zenranix.Modeler.Theming;
using Padding = Eto.Drawing.Padding;

namespace Zenranix.Modeler.Core.View.StatusBars
{
	[StylesInitializer]
	public static class StatusBarStyling
	{
		public const string STATUS_BAR_STYLE = "StatusBarStyle";
		public const string STATUS_BAR_CONTROL_PANEL_LEFT_STYLE = "StatusBarControlPanelLeftStyle";
		public const string STATUS_BAR_CONTROL_LABEL_LEFT_STYLE = "StatusBarControlLabelLeftStyle";
		public const string STATUS_BAR_CONTROL_PANEL_RIGHT_STYLE = "StatusBarControlPanelRightStyle";
		public const string STATUS_BAR_PROGRESS_STYLE = "StatusBarProgressStyle";
		public const string STATUS_BAR_LANGUAGE_STYLE = "StatusBarLanguageStyle";

		public static void Init()
		{
			Style.Add<StackLayout>(STATUS_BAR_STYLE, stackLayout =>
			{
				stackLayout.Orientation = Orientation.Horizontal;
				stackLayout.BackgroundColor = ColorScheme.Background.StatusBar;
				stackLayout.Height = 28;
			});

			Style.Add<Label>(STATUS_BAR_CONTROL_LABEL_LEFT_STYLE, label =>
			{
				// In legacy mode the label keeps its default text colour.
				if (!Styling.UseLegacyStyles)
				{
					label.TextColor = ColorScheme.Text.StatusBar;
				}
			});

			// Eto's Padding takes left, top, right and bottom in that order. The left panel gets 5
			// on its left side and the right panel gets 5 on its right side.
			Style.Add<Panel>(STATUS_BAR_CONTROL_PANEL_LEFT_STYLE, panel => panel.Padding = new Padding(5, 0, 0, 0));
			Style.Add<Panel>(STATUS_BAR_CONTROL_PANEL_RIGHT_STYLE, panel => panel.Padding = new Padding(0, 0, 5, 0));

			Style.Add<ProgressBar>(STATUS_BAR_PROGRESS_STYLE, progressBar =>
			{
				// Legacy mode sets only the height. The width and background are left unchanged.
				if (Styling.UseLegacyStyles)
				{
					progressBar.Height = 18;
				}
				else
				{
					progressBar.Height = 12;
					progressBar.Width = 100;
					progressBar.BackgroundColor = ColorScheme.Background.ProgressBar;
				}
			});

			// The arrow points up and the background matches the bar, while hover and, in themed
			// mode, pressed states get their own status-bar colours.
			Style.Add<FlatDropDown>(STATUS_BAR_LANGUAGE_STYLE, dropDown =>
			{
				dropDown.ShowBorder = false;
				dropDown.ArrowUp = true;
				dropDown.BackgroundColor = ColorScheme.Background.StatusBar;
				dropDown.MouseOverBackgroundColor = ColorScheme.Background.StatusBarMouseOver;

				if (Styling.UseLegacyStyles)
				{
					dropDown.Height = 18;
				}
				else
				{
					dropDown.Height = 22;
					dropDown.TextColor = ColorScheme.Text.StatusBar;
					dropDown.MouseDownBackgroundColor = ColorScheme.Background.StatusBarMouseDown;
				}
			});
		}
	}
}
