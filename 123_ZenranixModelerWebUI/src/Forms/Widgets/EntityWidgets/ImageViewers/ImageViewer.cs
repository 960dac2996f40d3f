/*
 * Models an image viewer widget. It shows an image reached through its data source's entity path,
 * with a default image, a size, a thumbnail mode and a pluggable click behaviour. Five settings
 * live in UndoAware fields. Writes to DefaultImageId, Width, Height and ShowAsThumbnail go through
 * UndoManager.PropDo with a label. Check validates placement, the data source, the path's start
 * entity, the size ranges and then the click behaviour. CheckSecurity records access checks on
 * file-document members of the path's end entity. WriteWidgetProperties exports the settings for
 * the client widget type mxui.widget.Image.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.ConditionSettings;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.MicroflowButtons;
using Putility = Zenranix.Modeler.Projects.SystemModule;
using Newtonsoft.Json;
using Zenranix.Modeler.WebUI.Forms.MicroflowSettingss;
using Zenranix.Modeler.Undo;
using DataSource = Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.DataSources.DataSource;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.ImageViewers
{
	[ModelClass("Forms", "ImageViewer"), UIName("Image viewer")]
	public class DynamicImageViewer : EntityWidget, IEntityContext, IHasUsages
	{
        public DynamicImageViewer(IWidgetContainer container) : base(container)
        {
            _defaultImageId = new UndoAware<ImageIdentifier>(this, null);
            _width = new UndoAware<int>(this, DEFAULT_WIDTH);
            _height = new UndoAware<int>(this, DEFAULT_HEIGHT);
            _showAsThumbnail = new UndoAware<bool>(this, DEFAULT_SHOW_AS_THUMBNAIL);
            // The default click behaviour is built by reflection from DEFAULT_CLICK_BEHAVIOR_TYPE,
            // which must have a constructor taking a DynamicImageViewer.
            _onClickBehavior = new UndoAware<OnClickBehavior>(this, FromType(this, DEFAULT_CLICK_BEHAVIOR_TYPE));
        }

        public static readonly Type DEFAULT_CLICK_BEHAVIOR_TYPE = typeof(OnClickNothing);
        /// <summary>
        /// Any type passed here needs a public constructor taking a DynamicImageViewer and must derive
        /// from OnClickBehavior, or the cast fails.
        /// </summary>
        public static OnClickBehavior FromType(DynamicImageViewer container, Type type)
	    {
            // InvokeConstructor is given the single parameter type DynamicImageViewer and passes
            // container as its only argument.
            return (OnClickBehavior)TypeUtil.InvokeConstructor(type, new[] { typeof(DynamicImageViewer) }, new object[] { container });
	    }

        [ModelProperty("OnClickBehavior", RetentionType.Required)]
        public OnClickBehavior OnClickBehavior
        {
            get { return _onClickBehavior.Value; }
            // Assigns directly, with no PropDo label, unlike the size and image setters.
            set { _onClickBehavior.Value = value; }
        }
        private readonly UndoAware<OnClickBehavior> _onClickBehavior;

        public MxImage DefaultImage
        {
            // Resolved on every read from DefaultImageId; the export reads it only after checking
            // that the id is not null.
            get { return DefaultImageId.ApplyResolve(this); }
        }

        [ModelProperty("DefaultImage", RetentionType.Required)]
        public ImageIdentifier DefaultImageId
        {
            get { return _defaultImageId.Value; }
            set { UndoManager.PropDo(this, "image", () => _defaultImageId.Value = value); }
        }
        private readonly UndoAware<ImageIdentifier> _defaultImageId;
        public const bool DEFAULT_SHOW_AS_THUMBNAIL = true;

        [ModelProperty("Width", RetentionType.Required)]
        public int Width
        {
            get { return _width.Value; }
            set { UndoManager.PropDo(this, "width", () => _width.Value = value); }
        }
        private readonly UndoAware<int> _width;
        /// <summary>
        /// Width and height both default to 0, which lies inside the 0 to 10000 range that Check
        /// accepts.
        /// </summary>
        public const int DEFAULT_WIDTH = 0;

        [ModelProperty("Height", RetentionType.Required)]
        public int Height
        {
            get { return _height.Value; }
            set { UndoManager.PropDo(this, "height", () => _height.Value = value); }
        }
        private readonly UndoAware<int> _height;
        public const int DEFAULT_HEIGHT = 0;

        [ModelProperty("ShowAsThumbnail", RetentionType.Required)]
        public bool ShowAsThumbnail
        {
            get { return _showAsThumbnail.Value; }
            set { UndoManager.PropDo(this, "show as thumbnail", () => _showAsThumbnail.Value = value); }
        }
        private readonly UndoAware<bool> _showAsThumbnail;

        /// <summary>
        /// Stored under the name OnClickMicroflowSettings with Retained retention. This class
        /// neither checks nor exports it.
        /// </summary>
        [ModelProperty("OnClickMicroflowSettings", RetentionType.Retained)]
        public MicroflowSettings OldOnClickMicroflowSettings
        {
            get { return oldOnClickMicroflowSettings; }
            set { oldOnClickMicroflowSettings = value; }
        }
        private MicroflowSettings oldOnClickMicroflowSettings;

        public override bool HasTabIndex
        {
            get { return false; }
        }

        void IHasUsages.CollectUsages(AddUsageCallback addUsage)
        {
            // The default image is the only usage reported, wrapped through UsagesInfo.
            CollectUsages(new UsagesInfo(addUsage));
        }

        private void CollectUsages(UsagesInfo usages)
        {
            usages.AddUsage(this, DefaultImageId);
        }

        public Zenranix.Modeler.DomainModels.Paths.EntityPath EntityPath
        {
            get { return DataSource.EntityPath; }
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            // Placement is checked first. Without an enclosing IEntityContext, one error is added
            // and the remaining checks are skipped.
            var container = this.FindContaining<IEntityContext>();
            if (container == null)
            {
                problems.LegacyAddError("Widget must be placed inside the context of an entity, for example in a data view.").At(this);
                return;
            }

            // When the data source check fails, the entity, size and click behaviour checks do not
            // run.
            if (!DataSource.Check(problems))
                return;

            // With a path of no steps, the widget's Entity must equal the enclosing context's
            // entity. A null enclosing entity skips the comparison.
            if (!EntityPath.HasSteps)
            {
                var entity = EntityContainerUtil.GetEntity(container);
                if (entity != null && !entity.Equals(Entity))
                {
                    problems.LegacyAddError("An image viewer only accepts (a path from) the enclosing entity.").At(this);
                }
            }
            // Bounds are inclusive: 0 and 10000 pass, while -1 and 10001 add an error on the
            // property.
            if (Width < 0 || Width > 10000)
            {
                problems.LegacyAddError("Width must be a number between 0 and 10000.").AtProperty(this, "Width");
            }
            if (Height < 0 || Height > 10000)
            {
                problems.LegacyAddError("Height must be a number between 0 and 10000.").AtProperty(this, "Height");
            }
            // Runs last, only once placement and the data source have passed.
            OnClickBehavior.Check(problems);
        }

        protected override DataSource GetDefaultDataSource()
        {
            return new ImageViewerSource(this);
        }

        public override IList<Type> AllowedDataSources
        {
            // ImageViewerSource is the only allowed type, which matches the cast in the typed
            // DataSource property.
            get { return ListUtil.New(typeof(ImageViewerSource)); }
        }

        public override bool DataSourceIsList
        {
            get { return false; }
        }

        [ModelProperty("ImageViewerSource", RetentionType.NoRefactoringLink)]
        public new ImageViewerSource DataSource
        {
            // Casts the base data source, so a source of any other type makes the getter throw
            // InvalidCastException.
            get { return (ImageViewerSource) base.DataSource; }
            set { base.DataSource = value; }
        }

        public override bool CheckSecurity(ISecurityCheckInfo info)
        {
            if (!base.CheckSecurity(info))
                return false;

            // Resolves the entity at the end of the path and records a member-access check for
            // each of four file-document members. The return value does not depend on these checks
            // once the base check has passed.
            IEntity entity = DataSource.EntityPath.EndPointId.ApplyResolve(this);
            info.CheckMemberAccess(this, "", entity, Putility.FileDocumentNameId, false);
            info.CheckMemberAccess(this, "", entity, Putility.FileDocumentFileIDId, false);
            info.CheckMemberAccess(this, "", entity, Putility.FileDocumentDeleteAfterDownloadId, false);
            info.CheckMemberAccess(this, "", entity, Putility.FileDocumentHasContentsId, false);
            return true;
        }

        public override string GetNamePrefix()
        {
            return "imageViewer";
        }

        public override string GetHelpPageName()
        {
            return "Image+Viewer";
        }

        protected override string GetClientWidgetType()
        {
            return "mxui.widget.Image";
        }

        protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
        {
            base.WriteWidgetProperties(writer, context);
            writer.WriteProperty("path", EntityPath.ToString());

            // defaultUrl is written only when a default image id is set. thumb, width and height
            // are always written, and the click behaviour then adds its own properties.
            if (DefaultImageId != null)
            {
                writer.WriteProperty("defaultUrl", FormExporter.GetRelativeImagePath(DefaultImage));
            }

            writer.WriteProperty("thumb", ShowAsThumbnail);
            writer.WriteProperty("width", Width);
            writer.WriteProperty("height", Height);

            OnClickBehavior.WriteProperties(writer, context);
        }

        /// <summary>
        /// Always false; assigning a value throws InvalidOperationException.
        /// </summary>
        public bool Editable
        {
            get { return false; }
            set { throw new InvalidOperationException(); }
        }

        /// <summary>
        /// The image viewer's object is the entity context of what it contains, which never edits it.
        /// </summary>
        bool IEntityContext.SkipContext => false;

    }
}
