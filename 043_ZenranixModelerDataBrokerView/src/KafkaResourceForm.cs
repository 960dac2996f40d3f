/*
 * Shows a dialog for editing one published Kafka resource, with every control bound to a
 * PublishedKafkaResourceViewModel. CollectControls builds two tab pages and an attributes grid.
 * The grid's toolbar, columns and edit action are set up in InitGrid, which also stores the grid
 * so it can be reloaded later. The form listens to the view model's PropertyChanged events, so
 * InitGrid must have run before an Attributes notification arrives. Pressing OK validates the view
 * model, and only a valid model goes on to UpdateExposedAttributes.
 */
using System;
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.DataBroker.View.ViewModels;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataBroker.View
{
    public class KafkaResourceForm : DefaultFormSpec
    {
        private readonly PublishedKafkaResourceViewModel publishedKafkaResourceViewModel;
        /// <summary>
        /// Assigned in InitGrid from the configured grid, not in the constructor; it is used to
        /// refresh rows after Attributes changes and after a confirmed attribute edit.
        /// </summary>
        private Grid<PublishedKafkaResourceAttributeViewModel> attributeGrid;
        private readonly IDialogs dialogs;

        public KafkaResourceForm(
            IDialogs dialogs,
            PublishedKafkaResourceViewModel publishedKafkaResourceViewModel)
        {
            this.dialogs = dialogs;
            this.publishedKafkaResourceViewModel = publishedKafkaResourceViewModel;
            // The subscription is made in the constructor, so the grid can follow later
            // replacements of the view model's Attributes list.
            this.publishedKafkaResourceViewModel.PropertyChanged += HandlePropertyChanged;
        }

        private void HandlePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only Attributes notifications reload the grid, and every other property name is
            // ignored here.
            if (e.PropertyName == nameof(PublishedKafkaResourceViewModel.Attributes))
                attributeGrid.ReloadObjects();
        }

        public override int ControlMargin => 200;

        public override int Width => 800;

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            var tabgrp =
                grp.AddTabControl();

            var general = tabgrp.AddTabPage("Published resource");

            // The picker lists persistable entities from the view model's module; the chosen
            // identifier goes through SetEntityIdentifier rather than straight to the view model.
            general.AddIdentifierSelector<EntityIdentifier, IEntity>(publishedKafkaResourceViewModel.Service, "Entity", e => Selectors.SelectPersistableEntity(publishedKafkaResourceViewModel.Service,
                    publishedKafkaResourceViewModel.GetModule(), e))
                .Get(() => publishedKafkaResourceViewModel.EntityId)
                .Set(SetEntityIdentifier);

            general.AddTextBox("Exposed entity name", 480).Get(() => publishedKafkaResourceViewModel.ExposedName)
                .Set(v => publishedKafkaResourceViewModel.ExposedName = v);

            // This box has a getter but no setter, so the topic name is displayed but not edited
            // here.
            general.AddTextBox("Topic name", 480).Get(() => publishedKafkaResourceViewModel.TopicName);

            var publicDocumentation = tabgrp.AddTabPage("Public documentation");

            publicDocumentation.AddTextBox("&Summary", 500).Get(() => publishedKafkaResourceViewModel.Summary)
                .Set(v => publishedKafkaResourceViewModel.Summary = v);

            publicDocumentation.AddMultilineTextBox("&Description", minLines: 5)
                .Get(() => publishedKafkaResourceViewModel.Description)
                .Set(v => publishedKafkaResourceViewModel.Description = v)
                .Resizable();

            var attributeGroup = grp.AddGroupBox("Attributes");
            attributeGroup.AddGrid("Attributes", () => publishedKafkaResourceViewModel.Attributes, InitGrid, 400);
        }

        private void SetEntityIdentifier(EntityIdentifier entityIdentifier)
        {
            // Reselecting the current entity returns early, so EntityId is not reassigned and the
            // view model's setter does not run for an unchanged value.
            if (entityIdentifier == publishedKafkaResourceViewModel.EntityId)
                return;
            
            this.publishedKafkaResourceViewModel.EntityId = entityIdentifier;
        }

        private void InitGrid(IEtoGridConfig<PublishedKafkaResourceAttributeViewModel> configuration)
        {
            configuration.ShowToolbar = true;
            // The check-all toolbar button acts on rows by setting Expose to true.
            configuration.AddToolCheckAllButton(vm => vm.Expose = true);
            configuration.AddToolEditButton(ShowEditForm, "Edit", EtoIcons.Edit);
            // Valid rows get a null icon and a null tooltip, so only invalid attributes show the
            // error icon, with their ValidationErrors as the hover text.
            configuration
                .AddIconColumn(ra => ra.IsValid ? null : EtoIcons.Error)
                .ToolTip(ra => ra.IsValid ? null : ra.ValidationErrors);
            configuration.AddTextColumn("Attribute name", 150, pa => pa.AttributeId.Name);
            configuration.AddTextColumn("Type", 150, pa => pa.AttributeTypeAsString);
            // Expose and Summary are the only columns with setters, so they are the only ones
            // editable in place; exposed name and description change through the edit form.
            configuration.AddCheckBoxColumn("Expose", 20, pa => pa.Expose).Set(
                (pa, v) => pa.Expose = v);
            configuration.AddTextColumn("Exposed Name", 150, pa => pa.ExposedName);
            configuration.AddTextColumn("Summary", 150, pa => pa.Summary).Set((pa, v) => pa.Summary = v);
            configuration.AddTextColumn("Description", 150, pa => pa.Description);

            attributeGrid = configuration.GetUnderlyingGrid();
        }

        private void ShowEditForm(PublishedKafkaResourceAttributeViewModel viewModel)
        {
            // Editing is refused only when the attribute is neither exposed nor already carries
            // metadata; the message warns that metadata on an unexposed attribute is lost.
            if (!viewModel.Expose && !viewModel.HasMetadata)
            {
                dialogs.Info("Please expose the attribute before editing it. Any summary, description and exposed name will be lost if the attribute is not exposed.");
                return;
            }

            // A cancelled dialog returns without reloading, because the edit form restores its own
            // fields on cancel.
            if (!new PublishedKafkaResourceAttributeEditForm(dialogs, viewModel).ShowEtoDialog())
                return;

            attributeGrid.ReloadObjects();
        }

        /// <summary>
        /// The validation result is also the return value, so a failed validation returns false and
        /// skips UpdateExposedAttributes.
        /// </summary>
        public override bool OnOKPressed()
        {
            var hasNoValidationErrors = Validate();
            
            if (hasNoValidationErrors)
                publishedKafkaResourceViewModel.UpdateExposedAttributes();
            
            return hasNoValidationErrors;
        }

        private bool Validate()
        {
            // A null result means valid; otherwise the message is only written to the log, not
            // shown to the user, and false is returned.
            var validation = publishedKafkaResourceViewModel.Validate();
            if (validation != null)
            {
                Log.Info(validation.Message);
                return false;
            }

            return true;
        }

        public override string Title => "Edit published resource";

        public override string HelpPageName => publishedKafkaResourceViewModel.GetHelpPageName();
    }
}
