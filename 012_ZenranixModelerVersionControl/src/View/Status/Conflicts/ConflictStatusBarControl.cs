/*
 * Shows a fixed-height bar docked at the top of its parent, with an icon and the view model's
 * state text in colors taken from the view model. Visibility and text are read once, when the
 * control is built. The label's width follows each resize, and disposing the control also disposes
 * the view model it was given.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Core.View.VersionControl;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.VersionControl.View.Status.Conflicts
{
    internal class ConflictStatusBarControl : Panel
    {
        [SuppressMessage("ReSharper", "NotNullMemberIsNotInitialized")]
        public ConflictStatusBarControl(ConflictStatusBarViewModel viewModel)
        {
            this.viewModel = viewModel;
            InitializeComponent();
            Visible = viewModel.ShowStatusBar;
        }

        private readonly ConflictStatusBarViewModel viewModel;
        private readonly Label mergingLabel = new Label();

        /// <summary>
        /// Copies the byte channels of an Eto color into a System.Drawing color, alpha first, as
        /// FromArgb expects.
        /// </summary>
        private static Color ConvertColor(Eto.Drawing.Color etoColor)
        {
            return Color.FromArgb(etoColor.Ab, etoColor.Rb, etoColor.Gb, etoColor.Bb);
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            {
                Padding = new Padding(0, 1, 0, 1);
                BackColor = ConvertColor(viewModel.ActiveBorderColor);
                Dock = DockStyle.Top;
                Height = 30;

                Panel panel1 = new Panel
                {
                    BackColor = ConvertColor(viewModel.ActiveBackgroundColor),
                    Dock = DockStyle.Fill,
                    Padding = new Padding(8, 0, 8, 0),
                    Margin = new Padding(0, 1, 0, 1)
                };
                PictureBox pictureBox = new PictureBox
                {
                    Image = Icons.Eye,
                    Width = 16,
                    Height = 16,
                    Location = new Point(8, 6)
                };
                mergingLabel.ForeColor = ConvertColor(viewModel.ActiveTextColor);
                mergingLabel.Text = viewModel.StateDescription;
                mergingLabel.Height = 28;
                mergingLabel.Location = new Point(32, 1);
                mergingLabel.TextAlign = ContentAlignment.MiddleLeft;
                mergingLabel.AutoEllipsis = true;
                mergingLabel.Font = StyleSheet.DefaultFont;

                panel1.Controls.Add(pictureBox);
                panel1.Controls.Add(mergingLabel);
                
                Controls.Add(panel1);
            }
            ResumeLayout();
        }

        protected override void OnResize(EventArgs eventArgs)
        {
            base.OnResize(eventArgs);
            // The label starts at x = 32, so a 400-pixel-wide bar gives it 368 pixels;
            // AutoEllipsis trims any text longer than that.
            mergingLabel.Width = Width - 32;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                viewModel.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
