/*
 * Stores the caption, category and optional icon of an action that is exposed in microflows. Each
 * value sits in an UndoAware wrapper owned by this object, so that edits go through that wrapper.
 * The model attributes give the class and its properties their storage and SDK names. The icon is
 * the only value this object reports as a usage.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    /// <summary>
    /// OldQualifiedNames lists an earlier qualified name that is also associated with this model
    /// class, besides the current CodeActions name.
    /// </summary>
    [ModelClass("CodeActions", "MicroflowActionInfo", SdkName = "CodeActions$MicroflowActionInfo", OldQualifiedNames = new[] { "JavaActions$MicroflowActionInfo" })]
    public sealed class MicroflowActionInfo : DocumentObject<IDocumentObject>, IHasUsages
    {
        public const string DEFAULT_CAPTION = "";
        public const string DEFAULT_CATEGORY = "";

        readonly UndoAware<string> _caption;
        readonly UndoAware<string> _category;
        readonly UndoAware<ImageIdentifier> _iconId;

        public MicroflowActionInfo(IDocumentObject container)
            : base(container)
        {
            // Caption and category both start as empty strings, and the icon starts as null. Of
            // the three properties, only Icon is also marked Optional in its attribute.
            _caption = new UndoAware<string>(this, DEFAULT_CAPTION);
            _category = new UndoAware<string>(this, DEFAULT_CATEGORY);
            _iconId = new UndoAware<ImageIdentifier>(this, null);
        }

        [ModelProperty("Caption", RetentionType.Optional, SdkName = "caption", IsPublic = true)]
        public string Caption
        {
            get { return _caption.Value; }
            set { _caption.Value = value; }
        }

        [ModelProperty("Category", RetentionType.Optional, SdkName = "category", IsPublic = true)]
        public string Category
        {
            get { return _category.Value; }
            set { _category.Value = value; }
        }

        [ModelProperty("Icon", RetentionType.Optional, SdkName = "icon", IsPublic = true, Optional = true)]
        public ImageIdentifier IconId
        {
            get
            {
                return _iconId.Value;
            }
            set
            {
                _iconId.Value = value;
            }
        }

        // The explicit interface member wraps the raw callback in a UsagesInfo and forwards it to
        // the public overload. Both entry points therefore record the same single icon usage.
        void IHasUsages.CollectUsages(AddUsageCallback addUsage) => CollectUsages(new UsagesInfo(addUsage));
        public void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, this.IconId, "Icon");
        }
    }
}
