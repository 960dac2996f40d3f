/*
 * An edit dialog for a published OData resource, with a published-resource tab and a
 * public-documentation tab. Most controls read and write the resource directly; only the entity
 * selector wraps its change in an undo property step. Some controls appear only when the
 * resource's state at the time CollectControls runs allows them. Per-field validators turn the
 * resource's own validation results into blocking errors. Pressing OK runs a separate chain of
 * checks that logs the first failure and returns false.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class ODataResourceForm : DefaultFormSpec
    {
        private readonly PublishedODataResource publishedODataResource;

        public ODataResourceForm(PublishedODataResource publishedODataResource)
        {
            this.publishedODataResource = publishedODataResource;
        }

        public override int ControlMargin => 200;

        public override int Width => 800;

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            TabControlSpec tabControl = grp.AddTabControl();
            TabPageSpec tabPage1 = tabControl.AddTabPage("Published resource", false);
            // Entity choices come from Selectors.SelectPersistableEntity within the resource's
            // module. The display reads DataEntity.EntityId, while a selection is resolved against
            // the resource and assigned to Entity.
            tabPage1.AddIdentifierSelector<EntityIdentifier, IEntity>(publishedODataResource, "Entity", 
                        e => Selectors.SelectPersistableEntity(publishedODataResource, publishedODataResource.GetModule(), e))
                .Get(() => publishedODataResource.DataEntity.EntityId)
                .Set(v=> UndoManager.PropDo(publishedODataResource, "entity", () =>
                    publishedODataResource.Entity = v.Resolve(publishedODataResource)));

            // Evaluated only when CollectControls runs. The base type box needs UseGeneralization
            // on the container service and an entity that has a generalization; its null check on
            // Entity keeps the Generalization read below from failing.
            if (publishedODataResource.ContainerService.UseGeneralization &&
                (publishedODataResource.Entity != null && publishedODataResource.Entity.HasGeneralization))
            {
                tabPage1.AddTextBox("Base type")
                    .Get(() => publishedODataResource.Entity.Generalization.FullName)
                    .Editable(false);
            }

            tabPage1.AddTextBox("Exposed entity name", 480)
                .Get(() => publishedODataResource.ExposedName)
                .Set(v => publishedODataResource.ExposedName = v)
                .Validate(ValidateExposedName);

            tabPage1.AddTextBox("Exposed set name", 480)
                .Get(() => publishedODataResource.Path)
                .Set(v => publishedODataResource.Path = v)
                .Validate(ValidatePath);

            tabPage1.AddTextBox("Example of location")
                .Get(() => publishedODataResource.ExampleUri)
                .Editable(false);

            tabPage1.AddRadioButtonsBool("Use paging", 
                        "Yes", "No", false, null, 0)
                .Get(() => publishedODataResource.UsePaging)
                .Set(v => publishedODataResource.UsePaging = v);

            // Like the base type box, the choice between the page size box and blank labels
            // follows UsePaging as it stands when controls are collected.
            if (publishedODataResource.UsePaging)
            {
                tabPage1.AddNumericUpDown("Page size", 1)
                    .Get(() => publishedODataResource.PageSize)
                    .Set(v => publishedODataResource.PageSize = v);
            }
            else
            {
                // Two blank labels are added in place of the page size control when paging is off.
                tabPage1.AddLabel(" ");
                tabPage1.AddLabel("  ");
            }

            TabPageSpec tabPage2 = tabControl.AddTabPage("Public documentation", false);
            tabPage2.AddTextBox("&Summary", 120)
                .Get(() => publishedODataResource.Summary)
                .Set(v => publishedODataResource.Summary = v)
                .Validate(ValidateSummary);

            tabPage2.AddMultilineTextBox("&Description", 5)
                .Get(() => publishedODataResource.Description)
                .Set(v => publishedODataResource.Description = v)
                .Resizable(true);
        }

        /// <summary>
        /// OK is accepted only when Validate returns true.
        /// </summary>
        public override bool OnOKPressed()
        {
            return Validate();
        }

        /// <summary>
        /// Null means valid. A missing entity or a non-persistable one is a blocking error. This
        /// check is used only by Validate and is not attached to a control.
        /// </summary>
        private Validation ValidateResource()
        {
            if (publishedODataResource.Entity == null)
                return Validation.FromString(ValidationType.BlockingError,
                    "Please select a valid entity");

            if (!publishedODataResource.Entity.Persistable)
                return Validation.FromString(ValidationType.BlockingError,
                    "Please select a persistable entity");

            return null;
        }

        /// <summary>
        /// No value in the resource's nullable result means valid; otherwise its message becomes a
        /// blocking error. ValidatePath and ValidateSummary follow the same pattern.
        /// </summary>
        private Validation ValidateExposedName()
        {
            var result = publishedODataResource.ValidateExposedName();
            if (!result.HasValue) return null;
            return Validation.BlockingError(result.Value.Message);
        }

        private Validation ValidatePath()
        {
            var result = publishedODataResource.ValidatePath();
            if (!result.HasValue) return null;
            return Validation.BlockingError(result.Value.Message);
        }

        private Validation ValidateSummary()
        {
            var result = publishedODataResource.ValidateSummary();
            if (!result.HasValue) return null;
            return Validation.BlockingError(result.Value.Message);
        }

        /// <summary>
        /// Checks run in order: resource, path, summary. The first error stops the chain and its
        /// message is logged. The exposed name is checked only by its control's validator, not
        /// here.
        /// </summary>
        private bool Validate()
        {
            var validationError = ValidateResource();
            if (validationError != null)
            {
                Log.Info(validationError.Message);
                return false;
            }

            validationError = ValidatePath();
            if (validationError != null)
            {
                Log.Info(validationError.Message);
                return false;
            }

            validationError = ValidateSummary();

            if (validationError != null)
            {
                Log.Info(validationError.Message);
                return false;
            }

            return true;
        }

        public override string Title => "Edit published resource";

        public override string HelpPageName => publishedODataResource.GetHelpPageName();
    }
}
