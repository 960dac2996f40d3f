using System;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.Controls.Progress
{
    public class ProgressBar : Eto.Forms.ProgressBar
    {
        public Color BarColor { get; set; }

        public Color BorderColor { get; set; }

        public int BorderThickness { get; set; }

        public ProgressBar()
        {
            BackgroundColor = ColorScheme.Controls.ProgressBar.Background;
            BarColor = ColorScheme.Controls.ProgressBar.Bar;
            BorderColor = ColorScheme.Controls.ProgressBar.Border;
            // The high-contrast light theme draws no border; all other themes draw a 1-pixel
            // border.
            BorderThickness = ThemeManager.CurrentTheme == Theming.Theme.HighContrastLight ? 0 : 1;
        }
    }
}
