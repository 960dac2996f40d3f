/*
 * Models the create-object action. It names the entity to create, either directly or as one
 * reference or reference-set step from the context object. It also holds the settings of the page
 * that opens for the new object and the number of pages to close first. Check validates the path
 * against PathConfig and then the page settings. The export writes the entity name, the path only
 * when it has a step, the close count and the page settings, and it passes the context object only
 * when a step needs it.
 */
using Newtonsoft.Json;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Actions
{
    /// <summary>
    /// Creates an object of an entity (over an association from the context object, when the
    /// path has a step) and opens a page for it, optionally closing pages first.
    /// </summary>
    [ModelClass("Forms", "CreateObjectClientAction", SdkName = "Pages$CreateObjectClientAction")]
    [UIName("Create object")]
    public sealed class CreateObjectClientAction : ClientAction, IPageSettingsContainer
    {
        /// <summary>
        /// The entity itself, or one reference(set) step from the context object.
        /// </summary>
        public static readonly LegacyEntityPathConfig LegacyPathConfig = new LegacyEntityPathConfig { AllowAtMostOneStep = true, PathType = PathAssociationType.RefOrRefSet };

        /// <summary>
        /// The same rule as LegacyPathConfig in the form IsValidPath takes; Check validates against
        /// this one.
        /// </summary>
        public static readonly EntityPathConfigFromLegacy PathConfig = new EntityPathConfigFromLegacy(LegacyPathConfig);

        private readonly UndoAware<EntityRef> _entityRef;
        private readonly UndoAware<PageSettings> _pageSettings;
        private readonly UndoAware<int> _numberOfPagesToClose;

        public CreateObjectClientAction(IActionContainer container) : base(container)
        {
            _entityRef = new UndoAware<EntityRef>(this, null);
            _pageSettings = new UndoAware<PageSettings>(this, null);
            _numberOfPagesToClose = new UndoAware<int>(this, 0);
            // The field starts null and is then set through the property, so the new PageSettings
            // gets this action as its container.
            PageSettings = new PageSettings(this);
        }

        [ModelProperty("EntityRef", RetentionType.Owned, SdkName = "entityRef", Optional = true, IsPublic = true)]
        public EntityRef EntityRef
        {
            get { return _entityRef.Value; }
            set
            {
                _entityRef.Value = value;
                // An owned EntityRef is re-parented to this action; a null only clears the
                // reference.
                if (value != null)
                    value.Container = this;
            }
        }

        [CanBeNull]
        public EntityIdentifier EntityId => EntityRef?.ToPath()?.EndPointId;

        [ModelProperty("PageSettings", RetentionType.Owned, SdkName = "pageSettings", IsPublic = true)]
        public PageSettings PageSettings
        {
            get { return _pageSettings.Value; }
            set
            {
                _pageSettings.Value = value;
                if (value != null)
                    value.Container = this;
            }
        }

        /// <summary>
        /// The pages closed before the new page opens; 0 closes none.
        /// </summary>
        [ModelProperty("NumberOfPagesToClose", RetentionType.Document, SdkName = "numberOfPagesToClose")]
        public int NumberOfPagesToClose
        {
            get { return _numberOfPagesToClose.Value; }
            set { _numberOfPagesToClose.Value = value; }
        }

        protected override string ActionType => "createObject";

        public PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
        {
            // The opened page must be a form that accepts the new object as its argument, for the
            // entity chosen here; Check and the export both build this same config.
            return new PageSettingsConfig("Page")
            {
                IsFormRequired = true,
                ContextEntity = EntityId.ApplyResolve(this),
                MustAcceptArgument = true,
            };
        }

        public override void Check(IProblems problems)
        {
            base.Check(problems);
            var path = EntityRef?.ToPath();
            if (path == null)
            {
                problems.LegacyAddError("No entity is selected to create an object of.").AtProperty(this, "Entity (path)");
                // Without a path there is nothing to validate, so the path and page-settings
                // checks are both skipped.
                return;
            }
            // The path is judged from the entity that encloses the action, because a step starts
            // at the context object.
            var result = PathConfig.IsValidPath(this, this.FindEnclosingEntity(), path);
            if (result.Failed)
                problems.AddErrorIfFailed(result).AtProperty(this, "Entity (path)");
            PageSettings.Check(problems, GetPageSettingsConfig(PageSettings));
        }

        protected override void WriteActionConfig(JsonWriter writer, IExportContext context)
        {
            var path = EntityRef?.ToPath();
            writer.WriteProperty("entity", path?.EndPointId?.FullName);
            // A direct entity exports only "entity"; a path with a step also exports "path", and
            // WriteArgMap then adds the context object it starts from.
            if (path != null && path.HasSteps)
                writer.WriteProperty("path", path.ToString());
            writer.WriteProperty("numberOfPagesToClose", NumberOfPagesToClose);
            PageSettings.WritePropertiesObject(writer, context, "pageSettings", GetPageSettingsConfig(PageSettings));
        }

        protected override void WriteArgMap(JsonWriter writer, IExportContext context)
        {
            // Comparing with true treats a null path like a path without steps, so no context
            // parameter is written.
            if (EntityRef?.ToPath()?.HasSteps == true)
                WriteContextParameter("$object", writer, context);
        }
    }
}
