using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.Forms.Icons
{
    /// <summary>
    /// The icon of a button or menu item: a glyph of the glyph font, an image of the app, or an
    /// icon of an icon collection.
    /// </summary>
    [ModelClass("Forms", "Icon", SdkName = "Pages$Icon")]
    public abstract class Icon : DocumentObject<IDocumentObject>
    {
        protected Icon(IDocumentObject container) : base(container)
        {
        }

        /// <summary>
        /// Writes the icon as the object the native client reads (a tab icon of the bottom bar).
        /// </summary>
        public abstract void WriteExportObject(JsonWriter writer, INanoflowExportContext context);

        /// <summary>
        /// Writes the icon as properties of the object being written (a grid control bar button's tool).
        /// </summary>
        public abstract void WriteProperties(JsonWriter writer);
    }

    /// <summary>
    /// A glyph of the glyph font, by its character code.
    /// </summary>
    [ModelClass("Forms", "GlyphIcon", SdkName = "Pages$GlyphIcon")]
    public sealed class GlyphIcon : Icon
    {
        private readonly UndoAware<int> _code;

        public GlyphIcon(IDocumentObject container, int code) : base(container)
        {
            _code = new UndoAware<int>(this, code);
        }

        [UsedImplicitly]
        private GlyphIcon(IDocumentObject container) : this(container, 0)
        {
        }

        [ModelProperty("Code", RetentionType.Persistent, SdkName = "code")]
        public int Code
        {
            get { return _code.Value; }
            set { _code.Value = value; }
        }

        /// <summary>
        /// The CSS classes the client shows the glyph with, e.g. "glyphicon glyphicon-list".
        /// </summary>
        public string GetIconClass()
        {
            var glyph = GlyphFont.AllGlyphs.FirstOrDefault(g => g.Code == Code);
            return glyph == null ? "" : "glyphicon " + glyph.Clazz;
        }

        public override void WriteExportObject(JsonWriter writer, INanoflowExportContext context)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("type");
            writer.WriteValue("glyph");
            writer.WritePropertyName("iconClass");
            writer.WriteValue(GetIconClass());
            writer.WriteEndObject();
        }

        public override void WriteProperties(JsonWriter writer)
        {
            writer.WritePropertyName("iconClass");
            writer.WriteValue(GetIconClass());
        }
    }

    /// <summary>
    /// An image of the app used as icon.
    /// </summary>
    [ModelClass("Forms", "ImageIcon", SdkName = "Pages$ImageIcon")]
    public sealed class ImageIcon : Icon
    {
        private readonly UndoAware<ImageIdentifier> _imageId;

        public ImageIcon(IDocumentObject container, ImageIdentifier imageId) : base(container)
        {
            _imageId = new UndoAware<ImageIdentifier>(this, imageId);
        }

        [UsedImplicitly]
        private ImageIcon(IDocumentObject container) : this(container, null)
        {
        }

        [ModelProperty("Image", RetentionType.Model, SdkName = "image", Optional = true)]
        public ImageIdentifier ImageId
        {
            get { return _imageId.Value; }
            set { _imageId.Value = value; }
        }

        /// <summary>
        /// The image itself is not written: the native index page imports it under its file name
        /// with '.' as '$' (home.png as home$png), and the object names that import.
        /// </summary>
        public override void WriteExportObject(JsonWriter writer, INanoflowExportContext context)
        {
            writer.WriteStartObject();
            writer.WritePropertyName("type");
            writer.WriteValue("image");
            writer.WritePropertyName("image");
            writer.WriteRawValue(IdentifierUtil.Resolve(ImageId, this).FileName.Replace('.', '$'));
            writer.WriteEndObject();
        }

        /// <summary>
        /// The web client reads the image under its file name.
        /// </summary>
        public override void WriteProperties(JsonWriter writer)
        {
            writer.WritePropertyName("image");
            writer.WriteValue(IdentifierUtil.Resolve(ImageId, this).FileName);
        }
    }
}
