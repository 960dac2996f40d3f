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
            // A 1-pixel border in both themes (this version has no high-contrast theme, which drew none).
            BorderThickness = 1;
        }
    }
}
