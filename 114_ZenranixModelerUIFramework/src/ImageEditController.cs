/*
 * Shows an image-valued property in a PictureBox. The base class gets the box from
 * CreateEditControl, which stores it in a field, so that call must come before UpdateEditControl.
 * UpdateEditControl reads the property and scales the image for screen DPI. It then places the box
 * by HorizontalAlignment and sets the box height to its preferred height.
 */
using System.Drawing;
using System.Windows.Forms;
using Zenranix.Modeler.Theming;

namespace Zenranix.Modeler.UIFramework
{
    public sealed class ImageEditController : NormalEditController<Image>
    {
        public HorizontalAlignment HorizontalAlignment { get; set; }

        public ImageEditController()
          : base(false)
        {
        }

        protected override Control CreateEditControl()
        {
            pictureBox = new PictureBox();
            // Starts at a DPI-scaled 20 pixels; UpdateEditControl later replaces this with the
            // preferred height.
            pictureBox.Height = DpiUtil.DpiAware(20);
            return pictureBox;
        }

        protected override void UpdateEditControl()
        {
            var nullable = Property.GetValue();
            var newImage = nullable == null ? null : DpiUtil.DpiAware(nullable);
            // Stops early when the box already holds this exact image object, so the position and
            // height stay as they are.
            if (pictureBox.Image == newImage)
                return;
            pictureBox.Image = newImage;
            if (newImage != null)
            {
                switch (HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        pictureBox.Location = new Point(0, 0);
                        break;
                    case HorizontalAlignment.Center:
                        // Uses the parent's client width, so the box must already have a parent.
                        // For example, width 200 and image width 60 give x = 70.
                        pictureBox.Location = new Point((pictureBox.Parent.ClientSize.Width - newImage.Width) / 2, 0);
                        break;
                    case HorizontalAlignment.Right:
                        pictureBox.Location = new Point(pictureBox.Parent.ClientSize.Width - newImage.Width, 0);
                        break;
                }
            }
            var proposedSize = pictureBox.Size;
            // A very tall proposal (10000) keeps the current height from capping the preferred
            // height. This also runs when the image is null, after the alignment step was skipped.
            proposedSize.Height = 10000;
            pictureBox.Height = pictureBox.GetPreferredSize(proposedSize).Height;
        }
        private PictureBox pictureBox;
    }
}
