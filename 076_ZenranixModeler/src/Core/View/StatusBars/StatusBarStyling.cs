/*
 * Registers named Eto styles for the status bar and its child controls. Controls opt in by setting
 * Style to one of these name constants, so each constant must match a registration in Init. All
 * colors come from the theme's status bar color scheme.
 */
using System;
using Eto;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;
using ProgressBar = Zenranix.Modeler.Controls.Progress.ProgressBar;

namespace Zenranix.Modeler.Core.View.StatusBars
{
    /// <summary>
    /// Marks the class for the styles initializer and passes the largest int value as the attribute
    /// argument.
    /// </summary>
    [StylesInitializer(Int32.MaxValue)]
    public static class StatusBarStyling
    {
        public const string STATUS_BAR_STYLE = "StatusBarStyle";
        public const string STATUS_BAR_CONTROL_PANEL_LEFT_STYLE = "StatusBarControlPanelLeftStyle";
        public const string STATUS_BAR_CONTROL_LABEL_LEFT_STYLE = "StatusBarControlLabelLeftStyle";
        public const string STATUS_BAR_CONTROL_PANEL_RIGHT_STYLE = "StatusBarControlPanelRightStyle";
        public const string STATUS_BAR_PROGRESS_STYLE = "StatusBarProgressStyle";
        public const string STATUS_BAR_BRANCH_STATUS_ICON_STYLE = "StatusBarBranchStatusIconStyle";
        public const string STATUS_BAR_BUTTON_STYLE = "StatusBarButtonStyle";
        public const int STATUS_BAR_HEIGHT = 28;

        public static void Init()
        {
            Style.Add<StackLayout>(STATUS_BAR_STYLE, stackLayout =>
            {
                stackLayout.Orientation = Orientation.Horizontal;
                stackLayout.BackgroundColor = ColorScheme.StatusBar.Background;
                // The bar has a fixed height of 28. The button style's 24 and the progress bar's
                // 12 both fit inside it.
                stackLayout.Height = STATUS_BAR_HEIGHT;
                stackLayout.Padding = new Padding(5, 0, 5, 0);
                stackLayout.Spacing = 2;
            });

            Style.Add<Label>(STATUS_BAR_CONTROL_LABEL_LEFT_STYLE, label => label.TextColor = ColorScheme.StatusBar.Text);
            // The bar pads 5 on each end and these panels add 5 on their outer side. The first
            // left control therefore starts 10 from the left edge, and the last right control ends
            // 10 from the right edge.
            Style.Add<Panel>(STATUS_BAR_CONTROL_PANEL_LEFT_STYLE, panel => panel.Padding = new Padding(5, 0, 0, 0));
            Style.Add<Panel>(STATUS_BAR_CONTROL_PANEL_RIGHT_STYLE, panel => panel.Padding = new Padding(0, 0, 5, 0));

            Style.Add<ProgressBar>(STATUS_BAR_PROGRESS_STYLE, progressBar =>
            {
                progressBar.Height = 12;
                progressBar.Width = 100;
                progressBar.BackgroundColor = ColorScheme.StatusBar.ProgressBar.Background;
                progressBar.BarColor = ColorScheme.StatusBar.ProgressBar.Bar;
                progressBar.BorderThickness = 0;
            });

            Style.Add<Button>(STATUS_BAR_BUTTON_STYLE, button =>
            {
                button.Height = 24;
            });
        }
    }
}
