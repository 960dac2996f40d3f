/*
 * Represents one image of a collection: it stores the raw bytes and decodes them lazily into a
 * GDI+ image and a format. Each new ImageData value replaces the lazy decoder. The first read of
 * Image or ImageFormat runs ParseImage, which tries GDI+, then SVG, and otherwise falls back to a
 * red-crossed error image with Unknown format. Renaming goes through a Renamer that checks against
 * the collection's current names. Check reports invalid names and Unknown formats. Format,
 * FileName and Check all read ImageFormat, so each of them can trigger the decode.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Svg;

namespace Zenranix.Modeler.Images
{
    [System.Diagnostics.DebuggerDisplay("MxImage {Name} of type {Format}")]
    [UIName("Image")]
    [SelectableElement]
    [ModelClass("Images", "Image", SdkName = "Images$Image")]
    public sealed class MxImage : DocumentObject<MxImageCollection>, INamedDocumentObject, ICustomPropertiesProvider
    {
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Reserved words are allowed as names. Rename and Check both use this same config.
        /// </summary>
        private static readonly NameConfig nameConfig = NameConfig.AllowReservedWordsConfig;

        public const string DEFAULT_NAME = "";

        [ModelProperty("Name", RetentionType.Both, SdkName = "name", IsPublic = true)]
        public string Name { get; private set; }

        [ModelProperty("Format", RetentionType.Nonstorable, SdkName = "format")]
        private string Format => GetFormat();

        [ModelProperty("Image", RetentionType.Both, SdkName = "imageData")]
        public byte[] ImageData
        {
            get => imageData;
            private set
            {
                // Equality here is by reference: the same array skips re-parsing only when a
                // decoder already exists, while an equal copy is decoded again. The first
                // assignment, even of null, always creates a decoder.
                if (imageData == value && deferredParsedImage != null)
                {
                    return;
                }
                imageData = value;
                // PublicationOnly lets several threads run ParseImage at once and keeps the first
                // result. The lambda reads the imageData field when it first runs.
                deferredParsedImage = new System.Lazy<(Image image, MxImageFormat imageFormat)>(() => ParseImage(imageData), System.Threading.LazyThreadSafetyMode.PublicationOnly);
            }
        }

        private byte[] imageData;
        private System.Lazy<(Image image, MxImageFormat imageFormat)> deferredParsedImage;

        [ModelProperty("QualifiedName", RetentionType.Nonstorable, SdkName = "qualifiedName")]
        private string QualifiedName => GetQualifiedName();

        [UsedImplicitly]
        private MxImage(MxImageCollection container) : this(container, DEFAULT_NAME, null)
        {
        }

        /// <summary>
        /// The given image is encoded to bytes in its RawFormat. Image later returns a new object
        /// decoded from those bytes, not the one passed in.
        /// </summary>
        public MxImage(MxImageCollection container, string name, Image image) : this(container, name, image != null ? PrintImage(image) : null)
        {
            deferredParsedImage = new System.Lazy<(Image image, MxImageFormat imageFormat)>(() => ParseImage(imageData), System.Threading.LazyThreadSafetyMode.PublicationOnly);
        }

        public MxImage(MxImageCollection container, string name, byte[] imageData, bool ignore = true) : base(container)
        {
            Name = name;
            // Going through the ImageData setter ensures this constructor always leaves a decoder
            // in place.
            ImageData = imageData;
        }

        /// <summary>
        /// Image and ImageFormat share one cached tuple, so whichever is read first pays for the
        /// parse.
        /// </summary>
        public Image Image => deferredParsedImage.Value.image;

        [CanBeNull]
        public Eto.Drawing.Image EtoImage => this.Image?.ToEtoImage();

        public MxImageFormat ImageFormat => deferredParsedImage.Value.imageFormat;

        private static (Image image, MxImageFormat imageFormat) ParseImage(byte[] bytes)
        {
            if (bytes == null)
            {
                // Null data gives a 100x100 error image with Unknown format, which Check then
                // reports.
                return (ImageUtil.CreateErrorImage(new Size(100, 100)), MxImageFormat.Unknown);
            }
            try
            {
                // GDI+ throws ArgumentException for data it cannot decode, which moves on to the
                // SVG attempt.
                var img = Image.FromStream(new MemoryStream(bytes));
                return (img, GetFormatFromImage(img));
            }
            catch (System.ArgumentException)
            {
                var svgDocument = ParseSvgDocument(bytes);
                if (svgDocument != null)
                {
                    var svgImage = ImageUtil.ToImage(svgDocument);

                    if (svgImage.Successful)
                    {
                        return (svgImage.Value, MxImageFormat.Svg);
                    }

                    logger.ErrorException(svgImage.ErrorMessage, svgImage.Exception);

                    // An SVG that parses but fails to render is logged, keeps the Svg format so
                    // Check does not flag it, and gets an error image sized from the SVG's own
                    // dimensions through SizeUtil.Ceiling.
                    return (ImageUtil.CreateErrorImage(Utility.SizeUtil.Ceiling(svgDocument.GetDimensions())), MxImageFormat.Svg);
                }

                // Data that is neither a GDI+ image nor XML ends as a 100x100 Unknown error image.
                return (ImageUtil.CreateErrorImage(new Size(100, 100)), MxImageFormat.Unknown);
            }
        }

        private static MxImageFormat GetFormatFromImage(Image image)
        {
            // Only BMP, JPEG, GIF and PNG are recognised. Any other format GDI+ can read falls
            // through to Unknown, which Check reports as an error.
            System.Drawing.Imaging.ImageFormat imageFormat = image.RawFormat;

            if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Bmp))
            {
                return MxImageFormat.Bmp;
            }
            if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
            {
                return MxImageFormat.Jpg;
            }
            if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Gif))
            {
                return MxImageFormat.Gif;
            }
            if (imageFormat.Equals(System.Drawing.Imaging.ImageFormat.Png))
            {
                return MxImageFormat.Png;
            }

            return MxImageFormat.Unknown;
        }

        /// <summary>
        /// Built as module$collection$name.format, and reading it decodes the image to find the
        /// format.
        /// </summary>
        public string FileName => $"{GetModule().Name}${Container.Name}${Name}.{GetFormat()}";

        public string GetFormat()
        {
            return ImageFormat.ToLowerString();
        }

        public ImageIdentifier Identifier => new ImageIdentifier(Container.Identifier, Name);

        public bool Rename(ActionMode mode, string newName)
        {
            var oldName = Name;
            // oldName is captured before the call, so the restore callback puts back the name from
            // before this rename. The collection's names are passed for conflict checking.
            return new Renamer(GetProject()).Rename(mode, this, nameConfig, Name, newName, Container.GetImageNames(), () => Name = newName, () => Name = oldName);
        }

        internal void UnsafeRename(string newName)
        {
            // Sets the name directly, without the Renamer and its name checks.
            Name = newName;
        }

        internal void Check(IProblems problems)
        {
            problems.CheckName(nameConfig, this, Name);

            // Reading ImageFormat here forces the image to be decoded.
            if (ImageFormat == MxImageFormat.Unknown)
            {
                problems.AddError(ProblemDescriptions.CE6002__IMAGE_HAS_UNKNOWN_FORMAT).At(this);
            }
        }

        public bool CanBeDeleted()
        {
            return true;
        }

        public void Delete()
        {
            // Removal is delegated to the container's list.
            Container.DeleteImage(this);
        }

        public ICustomTypeDescriptor GetCustomProperties()
        {
            return PropertiesControl.GetCustomTypeDescriptor(new ImageForm(this), this);
        }

        Identifier IIdentifiable.Identifier => Identifier;

        private string GetQualifiedName()
        {
            return Identifier.ToString();
        }

        private static byte[] PrintImage(Image image)
        {
            using (var memoryStream = new MemoryStream())
            {
#pragma warning disable 618
                image.Save(memoryStream, image.RawFormat);
#pragma warning restore 618
                return memoryStream.ToArray();
            }
        }

        private static SvgDocument ParseSvgDocument(byte[] imageData)
        {
            using (var memoryStream = new MemoryStream(imageData))
            {
                try
                {
                    // Only XmlException counts as "not SVG". Any other exception from Open reaches
                    // the caller of ParseImage.
                    var svgDocument = SvgDocument.Open<SvgDocument>(memoryStream);
                    return svgDocument;
                }
                catch (XmlException)
                {
                    return null;
                }
            }
        }

        public override string GetHelpPageName()
        {
            return "images";
        }
    }
}
