/*
 * Defines a document template widget that shows an image read from an object reached through an
 * entity path, with a separately chosen default image. The nested PathConfig decides which paths
 * are valid: the path may end at a remote file entity or at a specialization of the System image
 * entity. GetConnectorNodes offers a member tree aimed at that same image entity. Check reports a
 * missing path, a broken width/height rule, a missing default image and SVG default images.
 * ComputeHeight sizes the widget from the default image, or from a theme icon, and caches the
 * result for GetHeight.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Versioning;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DocumentTemplates.Properties;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.DocumentTemplates.Documents.Widgets
{
    [ModelClass("DocumentTemplates", "DynamicImageViewer", SdkName = "DocumentTemplates$DynamicImageViewer")]
    public sealed class DynamicImageViewer : EntityWidget, ICanSelectImage, IHasUsages
    {
        /// <summary>
        /// Windows-only theme icon, used as the starting height when no default image resolves.
        /// </summary>
        [System.Runtime.Versioning.SupportedOSPlatform("windows")]
        internal Image previewImage
        {
            get
            {
                return Zenranix.Modeler.Theming.Icons.Image;
            }
        }

        /// <summary>
        /// Resolved from the service locator on first use only, so building a viewer does not need
        /// the image cache to be registered.
        /// </summary>
        readonly Lazy<ILegacyMxImageCache> imageProvider = new Lazy<ILegacyMxImageCache>(() => DIContainer.ServiceLocator.ObsoleteResolve<ILegacyMxImageCache>());
        /// <summary>
        /// Height from the most recent ComputeHeight; GetHeight returns 0 until ComputeHeight has
        /// run once.
        /// </summary>
        internal int widgetHeight = 0;

        /// <summary>
        /// Ignores graphics and width: starts from the icon's height, then replaces it with the
        /// resolved default image's height. If the identifier no longer resolves, the icon height
        /// stays.
        /// </summary>
        internal override int ComputeHeight(Graphics graphics, int width)
        {
            widgetHeight = previewImage.Height;
            if (this.DefaultImageId != null)
            {
                MxImage image = IdentifierUtil.Resolve(DefaultImageId, this);
                if (image != null)
                    widgetHeight = imageProvider.Value.GetLegacyImage(image).Height;
            }
            return widgetHeight;
        }

        protected internal override int GetHeight()
        {
            return widgetHeight;
        }

        protected override IEnumerable<IDropZone> GetContainedDropZones()
        {
            return Enumerable.Empty<IDropZone>();
        }

		/// <summary>
		/// A new viewer has no default image, thumbnail off, and width and height both 0, so Check
		/// reports CE0408 and CE0410 until the user sets them.
		/// </summary>
		public DynamicImageViewer(IWidgetContainer container): base(container)
		{
		    _defaultImageId = new UndoAware<ImageIdentifier>(this, null, false);
		    _useThumbnail = new UndoAware<bool>(this, DEFAULT_USE_THUMBNAIL, false);
		    _width = new UndoAware<int>(this, DEFAULT_WIDTH, false);
		    _height = new UndoAware<int>(this, DEFAULT_HEIGHT, false);
		}

		/// <summary>
		/// Satisfies ICanSelectImage by making the widget itself the context in which image
		/// identifiers are resolved.
		/// </summary>
		public IDocumentObject Context
        {
            get { return this; }
        }

        /// <summary>
        /// Alias over DefaultImageId, so picking an image through ICanSelectImage goes through the
        /// same undo-aware store.
        /// </summary>
        public ImageIdentifier ImageId
        {
            get { return DefaultImageId; }
            set { DefaultImageId = value; }
        }

        /// <summary>
        /// Reached when the widget is used through IHasUsages. It records the image itself, then
        /// the image's parent identifier with extra flags; the parent is null when no default image
        /// is set.
        /// </summary>
        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, DefaultImageId, "");

            addUsage(this, DefaultImageId?.ParentId, "", null, null, true, true);
        }

        internal override void Check(IProblems problems)
        {
            base.Check(problems);

            // A missing path stops the check here, so the size and image rules are only reported
            // once a path exists.
            if(this.EntityPath == null)
            {
                problems.AddError(ProblemDescriptions.CE0407__NO_ENTITY_PATH_SPECIFIED).At(this);
                return;
            }
            else
            {
                ProblemsUtil.AddErrorIfFailed(problems, Accepts(this.EntityPath))
                            .AtProperty(this, "Entity (path)");
            }

            // Exactly one dimension must be positive. Width 0 with Height 0 gives CE0408, Width
            // 200 with Height 100 gives CE0409, and Width 200 with Height 0 gives neither.
            if(this.Width == 0 && this.Height == 0)
            {
                problems.AddError(ProblemDescriptions.CE0408__WIDTH_OR_HEIGHT_MUST_BE_SPECIFIED).At(this);
            }

            if(this.Width> 0 && this.Height > 0)
            {
                problems.AddError(ProblemDescriptions.CE0409__WIDTH_AND_HEIGHT_CANNOT_BOTH_BE_SPECIFIED).At(this);
            }

            if(this.DefaultImageId == null)
            {
                problems.AddError(ProblemDescriptions.CE0410__NO_DEFAULT_IMAGE_SELECTED).At(this);
            }
            else
            {
                // An identifier that does not resolve gives no error here; only a resolved SVG
                // image is rejected.
                MxImage image = IdentifierUtil.Resolve(DefaultImageId, this);

                if(image != null && image.ImageFormat == MxImageFormat.Svg)
                    problems.AddError(ProblemDescriptions.CE6007__SVG_IMAGES_ARE_NOT_SUPPORTED_IN_DOCUMENT_TEMPLATES).At(this);
            }
        }

        protected override string GetNamePrefix()
        {
            return "imageViewer";
        }

        protected override Result Accepts(EntityPath entityPath)
        {
            // Validation goes through the shared path checker, with PathConfig supplying the rules
            // for endpoints and associations.
            return CheckEntityPathWithConfig.Check(new PathConfig(), this, this.FindEnclosingEntity(), entityPath);
        }

        /// <summary>
        /// Path rules for this widget. The endpoint must be a file-like entity, and each
        /// association used must satisfy the single-object check.
        /// </summary>
        class PathConfig : IEntityPathConfig
        {
            public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
            {
                var target = IdentifierUtil.Resolve(entityPath.EndPointId, context);
                // A path without steps must point at the enclosing entity itself. This test runs
                // before the null test, so an unresolved step-less path reports the
                // enclosing-entity message.
                if (!entityPath.HasSteps && target != enclosingEntity)
                {
                    return Result.Failure(
                        "Entity should be the same as the enclosing '{0}'.",
                        Description.TypeAndName(enclosingEntity, true, true));
                }

                if (target == null)
                {
                    return Result.Failure("Entity at the end of the path could not be found.");
                }

                // Remote file entities are accepted without the image specialization test.
                if (target.IsRemoteFileEntity)
                {
                    return Result.Success();
                }

                var imageEntity = IdentifierUtil.Resolve(SystemModule.ImageId, enclosingEntity);
                return EntityPathConfigUtil.CheckIsSpecialization(target, imageEntity);
            }

            public Result IsValidAssociation(IHasContext context, EntityPath path, IAssociation association)
            {
                return EntityPathConfigUtil.CheckSingleObject(context, path, association);
            }
        }

        /// <summary>
        /// Fails with the message from FindEnclosingEntity when there is no enclosing entity.
        /// Otherwise it returns a single root node: the member tree of that entity, following only
        /// reference associations, with the System image entity as the expected target.
        /// </summary>
        public override Result<IReadOnlyList<INode>> GetConnectorNodes()
        {
            LocalizableString message = LocalizableString.Empty;
            IEntity enclosingEntity = FindEnclosingEntity(ref message);
            if (enclosingEntity == null)
            {
                return Result.Failure<IReadOnlyList<INode>>(message);
            }

            IEntity fileDocumentEntity = SystemModule.ImageId.Resolve(this);

            var memberTreeConfig =
                new MemberTreeConfig
                {
                    AllowedAssociationTypes = AllowedAssociationType.Reference,
                    AllowDraggingEntities = true,
                    ExpectedEntity = fileDocumentEntity
                };
            Node node = enclosingEntity.GetMemberTree(this.EntityPath, memberTreeConfig);
            return ListUtil.New(node);
        }

        /// <summary>
        /// Default value for <see cref="UseThumbnail"/>.
        /// </summary>
        public const bool DEFAULT_USE_THUMBNAIL = false;

        /// <summary>
        /// Default value for <see cref="Width"/>.
        /// </summary>
        public const int DEFAULT_WIDTH = 0;
        /// <summary>
        /// Default value for <see cref="Height"/>.
        /// </summary>
        public const int DEFAULT_HEIGHT = 0;

        /// <summary>
        /// Undo-aware backing stores created in the constructor, so each property change can be
        /// undone.
        /// </summary>
        readonly UndoAware<ImageIdentifier> _defaultImageId;
        readonly UndoAware<bool> _useThumbnail;
        readonly UndoAware<int> _width;
        readonly UndoAware<int> _height;

        /// <summary>
        /// The default image to be displayed.  The user can choose a saved image from the current
        /// project.
        /// </summary>
        [ModelProperty("DefaultImageName", RetentionType.All,
            SdkName = "defaultImage",
            Optional = true)]
        public ImageIdentifier DefaultImageId
        {
            get { return _defaultImageId.Value; }
            set { _defaultImageId.Value = value; }
        }

        /// <summary>
        /// A boolean that indicates whether a thumbnail version of the image
        /// is used or a larger image.
        /// </summary>
        [ModelProperty("UseThumbnail", RetentionType.All, SdkName = "useThumbnail")]
        public bool UseThumbnail
        {
            get { return _useThumbnail.Value; }
            set { _useThumbnail.Value = value; }
        }

        /// <summary>
        /// Either the width or the height of an image must be defined, but not both.
        /// </summary>
        [ModelProperty("Width", RetentionType.All, SdkName = "width")]
        public int Width
        {
            get { return _width.Value; }
            set { _width.Value = value; }
        }

        /// <summary>
        /// Either the width or the height of an image must be defined, but not both.
        /// </summary>
        [ModelProperty("Height", RetentionType.All, SdkName = "height")]
        public int Height
        {
            get { return _height.Value; }
            set { _height.Value = value; }
        }
        
        /// <summary>
        /// Reached only through the class type, not through IHasUsages, and records just the
        /// default image under the label "Default image".
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, this.DefaultImageId, "Default image");
        }

        public override string GetHelpPageName()
        {
            return "dynamic-image-document-template";
        }
    }
}
