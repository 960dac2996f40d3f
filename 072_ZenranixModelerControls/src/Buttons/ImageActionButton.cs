/*
 * Action button with an extra preview image drawn at its leading edge. The image is stored as a
 * named value on every state, and the Disabled state gets a semi-transparent copy. During drawing,
 * ArrangeContent moves the text start past the preview and records the preview rectangle.
 * OnBeforeDrawFinished, which runs after it for the same paint, reads that rectangle and draws the
 * state's image fitted and centred in it. PreviewImageSize and PreviewImagePadding decide that
 * rectangle.
 */
using System.Windows.Input;
using Eto.Drawing;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Controls.Buttons
{
    public class ImageActionButton : ActionButton
    {
        private const string PREVIEW_IMAGE_PROPERTY_NAME = "PreviewImage";
        private SizeF previewImageSize;
        private PaddingF previewImagePadding;
        private RectangleF previewImageRectangle;
        /// <summary>
        /// Offset captured at construction, restored when the preview is removed.
        /// </summary>
        private readonly int initialTextOffset;

        public SizeF PreviewImageSize
        {
            get => previewImageSize;
            set => SetAndInvalidate(ref previewImageSize, value);
        }

        public PaddingF PreviewImagePadding
        {
            get => previewImagePadding;
            set => SetAndInvalidate(ref previewImagePadding, value);
        }

        public Image PreviewImage
        {
            // Read from the Default state, so Disabled's transparent copy never shows here.
            get => DefaultState.GetValue<Image>(PREVIEW_IMAGE_PROPERTY_NAME);
            set
            {
                if (value != null)
                {
                    // Images that are not Bitmaps are copied into a new Bitmap.
                    var bitmap = value as Bitmap ?? new Bitmap(value);
                    SetImage(bitmap);
                    // The preview replaces the text gap, so the offset drops to 0 while it is
                    // shown.
                    TextOffset = 0;
                }
                else
                {
                    TextOffset = initialTextOffset;
                    SetImage(null);
                }
            }
        }

        private void SetImage(Bitmap image)
        {
            // Excluded states are included, because ForAllStates applies to them by default.
            ForAllStates(state =>
            {
                state.SetValue(PREVIEW_IMAGE_PROPERTY_NAME, image);
            });
            
            // Runs after ForAllStates, so it overrides the plain image stored for Disabled.
            DisabledState.SetValue(PREVIEW_IMAGE_PROPERTY_NAME, imageEditor.MakeSemiTransparent(image));
        }

        private readonly IImageEditor imageEditor = ServiceLocator.ObsoleteResolve<IImageEditor>();

        public ImageActionButton(ICommand command) : base(command)
        {
            initialTextOffset = TextOffset;
        }

        protected override void OnBeforeDrawFinished(Graphics graphics, RectangleF rect, ICustomButtonStateViewModel state)
        {
            var currentPreviewImage = state.GetValue<Image>(PREVIEW_IMAGE_PROPERTY_NAME);
            if (currentPreviewImage == null)
            {
                return;
            }

            var actualSize = new SizeF(currentPreviewImage.Size.Width, currentPreviewImage.Size.Height);
            // Scaled to fit the recorded preview rectangle and centred in it.
            var imageRectangle = new RectangleF(actualSize.FitTo(previewImageRectangle.Size))
            {
                Center = previewImageRectangle.Center
            };
            
            graphics.DrawImage(currentPreviewImage, imageRectangle);
        }

        protected override (RectangleF image, RectangleF text) ArrangeContent(RectangleF bounds, ICustomButtonStateViewModel currentState)
        {
            var (imageRectangle, textRectangle) = base.ArrangeContent(bounds, currentState);
         
            // Without a preview the base layout is returned unchanged and previewImageRectangle
            // keeps its last value.
            if (PreviewImage == null)
            {
                return (imageRectangle, textRectangle);
            }

            // With padding 4 left and 4 right, width 32 and border 1, the text starts at x 39.
            var xTextPosition = previewImagePadding.Horizontal + previewImageSize.Width - currentState.BorderThickness;
            textRectangle.Left = xTextPosition;

            var xImagePosition = previewImagePadding.Left + previewImageSize.Width / 2;
            var yImagePosition = previewImagePadding.Top + previewImageSize.Height / 2;
            // The centre is half a size from the padded corner, so the rectangle's top-left is
            // (Padding.Left, Padding.Top). With padding 4 and size 32x32, the result is
            // (4,4,32,32).
            previewImageRectangle = RectangleF.FromCenter(new PointF(xImagePosition, yImagePosition), previewImageSize);

            return (imageRectangle, textRectangle);
        }
    }
}
