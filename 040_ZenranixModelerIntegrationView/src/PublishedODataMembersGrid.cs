/*
 * Sets up the grid that lists the data members of a published OData resource and connects its
 * toolbar actions. Add opens a selection dialog and returns the chosen members. Edit picks an
 * editor dialog from the member's runtime type. Delete and move act on the resource's
 * DataEntity.ChildMembers inside UndoManager.Do, so each action is one undo step. A row shows a
 * warning icon and tooltip instead of the member's own image when it has a warning message.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration.View
{
    public class PublishedODataMembersGrid
    {
        private readonly PublishedODataResource resource;

        public PublishedODataMembersGrid(PublishedODataResource resource)
        {
            this.resource = resource;
        }
        public void Init(IEtoGridConfig<DataMember> config)
        {
            config.FullRowSelect = true;
            // Multi-select lets the add-many and delete-many buttons act on several rows at once.
            config.MultiSelect = true;
            config.RowHeadersVisible = false;
            config.ShowToolbar = true;
            config.EditOnEnter = true;

            config.AddToolAddManyButton(AddMany);
            config.AddToolEditButton(Edit);
            // The delete button's enabled state and reason come from DeleteManyEnabled for the
            // current selection.
            config.AddToolDeleteManyButton(DeleteMany).Enabled(DeleteManyEnabled);
            config.AddToolMoveUpButton(MoveUp);
            config.AddToolMoveDownButton(MoveDown);

            config.AddIconColumn(d => string.IsNullOrEmpty(d.WarningMessage) ? d.EtoImage : EtoIcons.Warning)
                .ToolTip(d => d.WarningMessage);
            config.AddTextColumn("Exposed name", 200, d => d.ExposedName);
            config.AddTextColumn("Attribute/Association", 200, d => d.DisplayName);
            config.AddTextColumn("Type", 200, d => d.DisplayType);
        }

        /// <summary>
        /// The grid receives whatever Selection holds once the dialog call has returned.
        /// </summary>
        private IEnumerable<DataMember> AddMany()
        {
            var specification = new AddPublishedODataMembers(resource);
            specification.ShowEtoDialogInTransaction(resource, "add attributes/associations");
            return specification.Selection;

        }

        /// <summary>
        /// A member that matches none of the three cases opens no dialog.
        /// </summary>
        private static void Edit(DataMember dataMember)
        {
            switch (dataMember)
            {
                case DataAttribute dataAttribute:
                    new PublishedODataAttributeEditor(dataAttribute).ShowEtoDialogInTransaction(dataAttribute, "edit published attribute");
                    break;

                case DataAssociation dataAssociation:
                    new PublishedODataAssociationEditor(dataAssociation).ShowEtoDialogInTransaction(dataAssociation, "edit published association");
                    break;

                case SystemIdDataAttribute systemIdDataAttribute:
                    new PublishedODataSystemIdAttributeEditor(systemIdDataAttribute).ShowEtoDialogInTransaction(systemIdDataAttribute, "edit published ID");
                    break;
            }
        }

        /// <summary>
        /// Empty selection fails with a prompt. With generalization in use and present on the
        /// entity, any selection passes. Otherwise, selecting two attributes plus the ID fails with
        /// "ID cannot be deleted", while two attributes alone pass.
        /// </summary>
        private Result DeleteManyEnabled(IList<DataMember> selection)
        {
            if (selection.Count == 0)
            {
                return Result.Failure("Please select one or more objects.");
            }

            if (resource.ContainerService.UseGeneralization && resource.Entity.HasGeneralization)
                return Result.Success();

            return Result.Conditional(!selection.Any(d => d is SystemIdDataAttribute), "ID cannot be deleted");
        }

        private void DeleteMany(IList<DataMember> removals)
        {
            // All selected members are removed in one undoable action labelled "delete".
            UndoManager.Do(resource, "delete", () => resource.DataEntity.ChildMembers.RemoveMany(removals));
        }

        private void MoveUp(DataMember obj)
        {
            // Each reorder runs as its own undoable action on the same child list the grid shows.
            UndoManager.Do(resource, "move up", () => resource.DataEntity.ChildMembers.MoveUp(obj));
        }

        private void MoveDown(DataMember obj)
        {
            UndoManager.Do(resource, "move down", () => resource.DataEntity.ChildMembers.MoveDown(obj));
        }

    }
}
