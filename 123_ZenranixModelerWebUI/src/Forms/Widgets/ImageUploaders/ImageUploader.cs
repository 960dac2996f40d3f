using Zenranix.Modeler.Storage;
using Zenranix.Modeler.WebUI.Forms.Elements;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.ImageUploaders
{
    /// <summary>
    /// Uploads an image into the image object its data view shows.
    /// </summary>
    [ModelClass("Forms", "ImageUploader", SdkName = "Pages$ImageUploader")]
    public sealed class ImageUploader : ConditionallyEditableWidget
    {
        /// <summary>
        /// The toolbox passes init for a new widget; an image uploader has no setting to start.
        /// </summary>
        // The storage makes a stored one from its container alone; the rest is read in after.
        private ImageUploader(IWidgetContainer container) : this(container, false)
        {
        }

        public ImageUploader(IWidgetContainer container, bool init) : base(container)
        {
        }

        public override string GetNamePrefix() => "imageUploader";
    }
}
