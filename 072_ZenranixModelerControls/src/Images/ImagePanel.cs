/*
 * Panel whose image and corner radius are held entirely by the platform handler. Its properties
 * only forward reads and writes to that handler, so each platform decides how the image is drawn.
 */
using Eto;
using Eto.Drawing;
using Eto.Forms;

namespace Zenranix.Modeler.Controls.Images;

[Handler(typeof(IImagePanelHandler))]
public class ImagePanel : Panel
{
    private new IImagePanelHandler Handler => (IImagePanelHandler)base.Handler;

    public Image Image
    {
        get { return Handler.Image; }
        set { Handler.Image = value; }
    }

    public double CornerRadius
    {
        get => Handler.CornerRadius;
        set => Handler.CornerRadius = value;
    }

    public interface IImagePanelHandler : IHandler
    {
        Image Image { get; set; }
        double CornerRadius { get; set; }
    }
}
