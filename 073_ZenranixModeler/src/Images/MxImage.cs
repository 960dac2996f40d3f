using System;
using System.Diagnostics;
using Zenranix.Common;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Images
{
    /// <summary>
    /// Representation of <c>Images$Image</c>.
    /// </summary>
    [SelectableElement]
    [DebuggerDisplay("MxImage {Name} of type {Format}")]
    [ModelClass("Images", "Image", SdkName="Images$Image")]
    [UINameAttribute("Image")]
    public sealed class MxImage : DocumentObject<MxImageCollection>, IIdentifiable, INamedObject, IDeletable, IRenameableObject, IHasExportLevel, INamedDocumentObject
    {
        private string name;
        private byte[] imageData;
        private MxImageFormat imageFormat;
        
        /// <summary>
        /// Example: module Main, collection Icons, image logo and a format string of png give
        /// Main$Icons$logo.png.
        /// </summary>
        public string FileName => $"{GetModule().Name}${Container.Name}${Name}.{GetFormat()}";
        public string GetFormat() => ImageFormat.ToLowerString();

        Identifier IIdentifiable.Identifier => Identifier;
        private string GetQualifiedName() => Identifier.ToString();

        /// <summary>
        /// A new identifier is built on every read from the collection's identifier and the current
        /// name, so it reflects renames.
        /// </summary>
        public ImageIdentifier Identifier => 
            new ImageIdentifier(Container.Identifier, Name);

        /// <summary>
        /// Image names may be reserved words.
        /// </summary>
        private static readonly NameConfig nameConfig = NameConfig.AllowReservedWordsConfig;
        public const string DEFAULT_NAME = "";
        public const MxImageFormat DEFAULT_IMAGE_FORMAT = MxImageFormat.Unknown;

        /// <summary>
        /// The old name is captured before the call so the undo callback can restore it. Uniqueness
        /// is checked against the names from the containing collection.
        /// </summary>
        public bool Rename(IRenamer renamer, ActionMode mode, string newName, bool confirm = true)
        {
            string oldName = Name;

            return renamer.Rename(
                GetProject(), mode,
                this, nameConfig,
                Name, newName, Container.GetImageNames(),
                () => { Name = newName; },
                () => { Name = oldName; },
                confirm: confirm
            );
        }

        public bool ObsoleteRename(ActionMode mode, string newName, bool confirm = true)
        {
            var renamer = DIContainer.ServiceLocator.ObsoleteResolve<IRenamer>();
            return Rename(renamer, mode, newName, confirm);
        }

        /// <summary>
        /// Sets the name directly, bypassing the renamer, its name checks and any confirmation.
        /// </summary>
        public void UnsafeRename(string newName)
        {
            Name = newName;
        }
        
        /// <summary>
        /// Reports name problems, plus an error when the format is Unknown. The image bytes
        /// themselves are not examined.
        /// </summary>
        internal void Check(IProblems problems)
        {
            ProblemsUtil.CheckName(problems, nameConfig, this, Name);

            if (ImageFormat == MxImageFormat.Unknown)
            {
                problems.AddError(Common.ProblemDescriptions.CE6002__IMAGE_HAS_UNKNOWN_FORMAT).At(this);
            }
        }

        public bool CanBeDeleted() => true;

        /// <summary>
        /// Removal always goes through the owning collection.
        /// </summary>
        public void Delete()
        {
            Container.DeleteImage(this);
        }

        /// <summary>
        /// The export level always follows the collection. Setting it on an image throws.
        /// </summary>
        ExportLevel IHasExportLevel.ExportLevel
        {
            get => Container.ExportLevel;
            set => throw new InvalidOperationException();
        }
        
        /// <summary>
        /// Constructs a new <c>Images$Image</c>.
        /// </summary>
        public MxImage(MxImageCollection container, string name, byte[] imageData, MxImageFormat imageFormat) : base(container)
        {
            this.name = name;
            this.imageData = imageData;
            this.imageFormat = imageFormat;
        }

        /// <summary>
        /// Reached only implicitly. ImageData stays null until assigned, the name is empty and the
        /// format is Unknown.
        /// </summary>
        [UsedImplicitly]
        private MxImage(MxImageCollection container) : this(container, DEFAULT_NAME, default(byte[])!, DEFAULT_IMAGE_FORMAT)
        {
        }
        
        /// <summary>
        /// Name of the image.
        /// </summary>
        [ModelProperty("Name", RetentionType.StoredInMemory, SdkName="name", IsPublic = true)]
        public string Name {
            get => name;
            // The setter is private, so renames go through Rename or UnsafeRename.
            private set => name = value;
        }
        
        /// <summary>
        /// The binary image data.
        /// </summary>
        [ModelProperty("Image", RetentionType.StoredInMemory, SdkName="imageData")]
        public byte[] ImageData {
            get => imageData;
            set => imageData = value;
        }

        /// <summary>
        /// Format of the image file. It does not necessarily match the actual format of the byte content because the metamodel
        /// does not provide any kind of restrictions in this regard. It is primarily used to derive the file extension to use
        /// in third-party programs that use the current application model.
        /// </summary>        
        [ModelProperty("Format", RetentionType.Derived, SdkName="format")]
        private string Format => GetFormat();
        
        /// <summary>
        /// Format of the image file. It does not necessarily match the actual format of the byte content because the metamodel
        /// does not provide any kind of restrictions in this regard. It is primarily used to derive the file extension to use
        /// in third-party programs that use the current application model.
        /// </summary>
        [ModelProperty("ImageFormat", RetentionType.Stored, SdkName="imageFormat")]
        public MxImageFormat ImageFormat {
            // Setting the format does not inspect ImageData. MxImageFormatProvider.GetImageFormat
            // can derive a value from the bytes.
            get => imageFormat;
            set => imageFormat = value;
        }
        
        /// <summary>
        /// Images$Image (binary file).
        /// This is a unique name for this model element. The sole purpose of this property is to make external lookups easier.
        /// Format: ModuleName.ImageCollectionName.ImageName
        /// </summary>
        [ModelProperty("QualifiedName", RetentionType.Derived, SdkName="qualifiedName")]
        private string QualifiedName => GetQualifiedName();

        /// <summary>
        /// The picture of the image data, for the callers that draw it with System.Drawing: parsed
        /// once per project by the legacy image cache.
        /// </summary>
        public System.Drawing.Image Image => DIContainer.ServiceLocator.ObsoleteResolve<ILegacyMxImageCache>().GetLegacyImage(this);

        /// <summary>
        /// The picture of the image data for the Eto controls: parsed once per project by the image
        /// cache.
        /// </summary>
        public Eto.Drawing.Image EtoImage => DIContainer.ServiceLocator.ObsoleteResolve<IMxImageCache>().GetImage(this);

        public override string GetHelpPageName() => "images";
    }
}
