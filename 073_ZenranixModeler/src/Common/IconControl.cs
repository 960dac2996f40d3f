/*
 * Draws one icon inside a user control, placed by horizontal and vertical alignment. Left and Top
 * keep the icon at the control's origin, Center and Right or Bottom offset it, and Stretch scales
 * that axis to the control's full size.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Common;

namespace Zenranix.Modeler.Common
{
    public class IconControl : UserControl
    {
        [CanBeNull]
        private Icon Icon { get; set; }
        private HorizontalAlignment HorizontalAlignment { get; set; }
        private VerticalAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// Sets the defaults; both public constructors chain here so that any alignment not passed
        /// in stays Left and Top.
        /// </summary>
        private IconControl()
        {
            Icon = null;
            HorizontalAlignment = HorizontalAlignment.Left;
            VerticalAlignment = VerticalAlignment.Top;
        }

        public IconControl([NotNull] Icon icon) : this()
        {
            Icon = icon;
        }

        public IconControl([NotNull] Icon icon, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment) : this()
        {
            Icon = icon;
            HorizontalAlignment = horizontalAlignment;
            VerticalAlignment = verticalAlignment;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // With no icon, only the base painting happens.
            if (Icon == null)
            {
              return;
            }
            int x = 0;
            int y = 0;
            int width = Icon.Size.Width;
            int height = Icon.Size.Height;
            switch (HorizontalAlignment)
            {
                case HorizontalAlignment.Center:
                    // Example: a control 100 wide and an icon 32 wide give x = (100 - 32) / 2 =
                    // 34; Right would give 68. A control narrower than the icon gives a negative
                    // x, so the icon is clipped at the left.
                    x = (Width - width) / 2;
                    break;
                case HorizontalAlignment.Right:
                    x = Width - width;
                    break;
                case HorizontalAlignment.Stretch:
                    // Stretch keeps x at 0 and widens the drawn icon to the control's width.
                    width = Width;
                    break;
            }
            switch (VerticalAlignment)
            {
                case VerticalAlignment.Center:
                    y = (Height - height) / 2;
                    break;
                case VerticalAlignment.Bottom:
                    y = Height - height;
                    break;
                case VerticalAlignment.Stretch:
                    // Stretch keeps y at 0 and makes the drawn icon as tall as the control.
                    height = Height;
                    break;
            }
            // The rectangle sets both position and drawn size, so in a stretched axis the icon is
            // scaled instead of drawn at its own size.
            e.Graphics.DrawIcon(Icon, new Rectangle(new Point(x, y), new Size(width, height)));
        }
    }
}
