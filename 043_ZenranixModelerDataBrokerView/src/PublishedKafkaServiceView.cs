/*
 * Builds the editable resource grid for a published Kafka service and wraps the service's form for
 * the properties panel. PublishedKafkaServiceResourcesGrid configures an Eto grid whose toolbar
 * buttons route to private handlers. The add, move and delete handlers change service.Resources
 * inside UndoManager.Do, so each change is recorded against the service under a label. Editing
 * instead runs a resource form dialog in a transaction on the resource. PublishedKafkaServiceView
 * creates the service form once and passes it, with the service, to PropertiesControl to build the
 * property descriptor.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Eto.Drawing;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.DataBroker.View.ViewModels;
using Zenranix.Modeler.DockControls;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.View;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.DataBroker.View
{
    public class PublishedKafkaServiceResourcesGrid
    {
        private readonly PublishedKafkaService service;
        private readonly IDialogs dialogs;

        public PublishedKafkaServiceResourcesGrid(IDialogs dialogs, PublishedKafkaService service) =>
          (this.dialogs, this.service) = (dialogs, service);

        public void Init(IEtoGridConfig<PublishedKafkaResource> config)
        {
            // Grid behavior
            config.FullRowSelect = true;
            // Single selection pairs with IsOneResourceSelected: at most one row can be selected,
            // so edit and delete act on that row only.
            config.MultiSelect = false;
            config.RowHeadersVisible = false;
            config.ShowToolbar = true;
            config.EditOnEnter = true;

            // Toolbar behaviour
            config.AddToolNewButton(AddResource);
            // Edit and delete are enabled only while exactly one row is selected; the
            // null-conditional call tolerates the add method returning no button.
            config.AddToolEditButton(Edit, "Edit")?.Enabled(IsOneResourceSelected);
            config.AddToolDeleteButton(Delete)?.Enabled(IsOneResourceSelected);
            config.AddToolMoveUpButton(MoveUp);
            config.AddToolMoveDownButton(MoveDown);

            // Grid columns
            config.AddTextColumn("Exposed name", 150, d => d.ExposedName);
            config.AddTextColumn("Topic name", 150, d => d.TopicName);
            config.AddTextColumn("Entity", 180, d => d.Entity?.FullName);
            // Every row shows a "Show" button. Clicking it opens the document that holds the
            // entity, focused on the entity. Nothing happens when Entity is null or is not an
            // IEntity.
            config.AddButtonColumn(string.Empty, 100, r => "Show", d =>
            {
                if (d.Entity is IEntity entity)
                {
                    DocumentUtil.Edit(entity.GetDocument(), new FocusInfo(d.Entity, true), false);
                }
            });
            config.AddTextColumn("Summary", 330, d => d.Summary);
        }

        /// <summary>
        /// When the count is not exactly one, the Result fails with "No resource selected" as its
        /// reason, even when several rows are selected.
        /// </summary>
        private static Result IsOneResourceSelected(IList<PublishedKafkaResource> selection) => Result.Conditional(selection.Count == 1, "No resource selected");

        private void MoveUp(PublishedKafkaResource resource)
        {
            UndoManager.Do(service, "move resource up", () => ListUtil.MoveUp(service.Resources, resource));
        }

        private void MoveDown(PublishedKafkaResource resource)
        {
            UndoManager.Do(service, "move resource down", () => ListUtil.MoveDown(service.Resources, resource));
        }

        /// <summary>
        /// Returns null when the entity picker is cancelled, so no resource is created and no undo
        /// step is recorded. Otherwise the new resource is added under undo and returned to the
        /// grid.
        /// </summary>
        private PublishedKafkaResource AddResource()
        {
            var result = Selectors.SelectPersistableEntity(service, service.GetModule());
            if (!result.HasValue) // Dialog was canceled
            {
                return null;
            }

            var publishedKafkaResource = new PublishedKafkaResource(service, result.Value);
            UndoManager.Do(service, "Add resource", () => service.Resources.Add(publishedKafkaResource));
            return publishedKafkaResource;
        }

        private void Edit(PublishedKafkaResource resource)
        {
            FormSpecUtil.ShowEtoDialogInTransaction(new KafkaResourceForm(dialogs, new PublishedKafkaResourceViewModel(dialogs, resource)), resource, "edit resource");
        }

        private void Delete(PublishedKafkaResource resource)
        {
            // Removal happens only after the user confirms. Declining leaves the list unchanged
            // and records no undo step.
            if (Dialogs.AskQuestion($"Are you sure you want to delete resource '{resource.ExposedName}'?"))
            {
                UndoManager.Do(service, "Delete resource", () => service.Resources.Remove(resource));
            }
        }
    }

    public class PublishedKafkaServiceView : ICustomPropertiesProvider
    {
        private readonly PublishedKafkaService service;
        public PublishedKafkaServiceForm Form { get; }

        public PublishedKafkaServiceView(IDialogs dialogs, IMetadataExporter metadataExporter,
            PublishedKafkaService service)
        {
            this.service = service;
            Form = new PublishedKafkaServiceForm(dialogs, metadataExporter, service);
        }

        /// <summary>
        /// The descriptor is built from the form created in the constructor, so it reflects the
        /// same form instance for the service.
        /// </summary>
        public ICustomTypeDescriptor GetCustomProperties() => PropertiesControl.GetCustomTypeDescriptor(Form, service);
    }
}
