/*
 * Shows an image property in an unlabelled picture box, refitting the box height whenever a
 * different image is assigned.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Zenranix.Modeler.Utility.Forms
{
  public sealed class ImageEditController : NormalEditController<Image>
  {
    private PictureBox pictureBox;

    public ImageEditController()
      : base(false)
    {
    }

    protected override Control CreateEditControl()
    {
      this.pictureBox = new PictureBox();
      this.pictureBox.Height = 20;
      return (Control) this.pictureBox;
    }

    protected override void UpdateEditControl()
    {
      Image image = this.Property.GetValue();
      if (this.pictureBox.Image == image)
        return;
      this.pictureBox.Image = image;
      Size size = this.pictureBox.Size;
      // A 10000-pixel height bound lets GetPreferredSize choose the height freely at the current
      // width.
      size.Height = 10000;
      this.pictureBox.Height = this.pictureBox.GetPreferredSize(size).Height;
    }
  }
}
