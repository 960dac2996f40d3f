/*
 * Shows the operations of one published REST resource in a toolbar grid where they can be added,
 * edited, deleted, reordered, or created by dropping a microflow onto it. Init sets up the grid,
 * its columns and drag handlers, and wires each toolbar button to a private method. Add, MoveUp,
 * MoveDown and Delete change resource.Operations inside UndoManager.Do on the owning resource. Add
 * and the Edit button both open PublishedRestServiceOperationEditor through Edit. A dropped
 * microflow goes to RestOperationWizard, which publishes it into the same resource.
 */
namespace Zenranix.Modeler.Integration.View
{
    using System.Collections.Generic;
    using Eto.Forms;
    using Zenranix.Common.Util;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Controls;
    using Zenranix.Modeler.Controls.Grids;
    using Zenranix.Modeler.Controls.Tree;
    using Zenranix.Modeler.Texts;
    using Zenranix.Modeler.Theming;
    using Zenranix.Modeler.UIFramework;
    using Zenranix.Modeler.Undo;
    using Zenranix.Modeler.Utility;

    public class PublishedRestServiceOperationsGrid
    {
        private readonly PublishedRestServiceResource resource;
        private readonly IApplicationRootUrlProvider applicationRootUrlProvider;
        private readonly IRestOperationParameterUpdater parameterUpdater;
        private readonly IDragDropHelper dragDropHelper;
        private readonly IDialogManager dialogManager;

        public PublishedRestServiceOperationsGrid(
            PublishedRestServiceResource resource,
            IApplicationRootUrlProvider applicationRootUrlProvider,
            IRestOperationParameterUpdater parameterUpdater,
            IDragDropHelper dragDropHelper,
            IDialogManager dialogManager)
        {
            this.resource = resource;
            this.applicationRootUrlProvider = applicationRootUrlProvider;
            this.parameterUpdater = parameterUpdater;
            this.dragDropHelper = dragDropHelper;
            this.dialogManager = dialogManager;
        }

        public void Init(IEtoGridConfig<PublishedRestServiceOperation> config)
        {
            // Single-row selection keeps the toolbar actions working on exactly one operation.
            config.FullRowSelect = true;
            config.MultiSelect = false;
            config.RowHeadersVisible = false;
            config.ShowToolbar = true;
            config.EditOnEnter = true;
            config.BackgroundImage = ImageConverter.ToEtoImage(Properties.Resources.DropMicroflowTarget);
            config.DragDropOnItem += OnDrop;
            config.DragOverItem += SetEffectOnDragOverItem;
            config.AutoSelectFirstRow = false;

            config.AddToolAddButton(Add);
            // The bool that Edit returns is discarded here, so a cancelled edit on an existing row
            // needs no further handling.
            config.AddToolEditButton(
                m =>
                {
                    Edit(m);
                },
                "Edit");
            // Delete stays disabled unless exactly one row is selected, and the tooltip reason
            // comes from IsOneItemSelected.
            config.AddToolDeleteButton(Delete).Enabled(IsOneItemSelected);
            config.AddToolMoveUpButton(MoveUp);
            config.AddToolMoveDownButton(MoveDown);

            config.AddTextColumn(
                "Operation",
                200,
                d => d.LocationDescription).Deprecated(op => op.Deprecated, true);
            // An operation without a microflow id shows an empty cell instead of throwing on
            // ToString.
            config.AddTextColumn("Microflow", 200, d => d.MicroflowId?.ToString() ?? "").Deprecated(op => op.Deprecated);
            // The Show button can only be clicked when the operation has a Microflow, because
            // ShowMicroflow passes it straight to DocumentUtil.Edit.
            config.AddButtonColumn("", 60, _ => "Show", ShowMicroflow).FixedWidth().Deprecated(op => op.Deprecated).Editable(obj => obj.Microflow != null);
            // Deprecated operations get the deprecation text colour in this column, and all others
            // get the light colour.
            config.AddTextColumn("Summary", 200, d => d.Summary).Deprecated(op => op.Deprecated).BackColor(op => op.Deprecated ? ColorScheme.Text.Deprecation : ColorScheme.Text.Light);
        }

        private void MoveUp(PublishedRestServiceOperation obj)
        {
            UndoManager.Do(resource, "move operation up", () => ListUtil.MoveUp(resource.Operations, obj));
        }

        private void MoveDown(PublishedRestServiceOperation obj)
        {
            UndoManager.Do(resource, "move operation down", () => ListUtil.MoveDown(resource.Operations, obj));
        }

        private static Result IsOneItemSelected(IList<PublishedRestServiceOperation> selection)
        {
            return Result.Conditional(selection.Count == 1, "No operation selected");
        }

        private static void ShowMicroflow(PublishedRestServiceOperation obj)
        {
            DocumentUtil.Edit(obj.Microflow);
        }

        /// <summary>
        /// Builds a new operation and appends it only if the user confirms the editor. On cancel
        /// the local is reset so the grid receives null and adds no row.
        /// </summary>
        private PublishedRestServiceOperation Add()
        {
            PublishedRestServiceOperation op = null;

            UndoManager.Do(
                resource,
                "Add operation",
                () =>
                {
                    // The operation is created with its parent resource but is not in Operations
                    // yet, so a cancelled dialog leaves the list unchanged.
                    op = new PublishedRestServiceOperation(this.resource);
                    if (this.Edit(op))
                    {
                        this.resource.Operations.Add(op);
                    }
                    else
                    {
                        op = null;
                    }
                });

            return op;
        }

        /// <summary>
        /// Returns true only when the editor dialog is confirmed. The dialog runs in a transaction
        /// on the whole resource under the label "Edit operation".
        /// </summary>
        private bool Edit(PublishedRestServiceOperation publishedRestServiceOperation)
        {
            return FormSpecUtil.ShowEtoDialogInTransaction(
                new PublishedRestServiceOperationEditor(
                    publishedRestServiceOperation, this.applicationRootUrlProvider, this.parameterUpdater, null),
                resource,
                "Edit operation");
        }

        private void Delete(PublishedRestServiceOperation publishedRestServiceOperation)
        {
            // Deletion needs a yes from the user, and the question names the operation by its
            // LocationDescription.
            if (Dialogs.AskQuestion(
                "Are you sure you want to delete operation '" + publishedRestServiceOperation.LocationDescription + "'?"))
            {
                UndoManager.Do(resource, "Delete operation", () => this.resource.Operations.Remove(publishedRestServiceOperation));
            }
        }

        /// <summary>
        /// The row under the cursor is ignored, and a dropped microflow is always published into
        /// this grid's resource. Nothing happens when the data is not a single microflow or the
        /// user declines ConfirmPublish.
        /// </summary>
        private void OnDrop(PublishedRestServiceOperation publishedRestServiceOperation, DragEventArgs args)
        {
            RestOperationWizard wizard = new RestOperationWizard(this.applicationRootUrlProvider, this.parameterUpdater, this.dialogManager);
            var microflow = this.dragDropHelper.GetSingle<Modeler.Microflows.Microflow>(args.Data);
            if (microflow != null)
            {
                if (!RestOperationWizard.ConfirmPublish(microflow))
                {
                    return;
                }

                wizard.Publish(this.resource, microflow);
            }
        }

        private void SetEffectOnDragOverItem(PublishedRestServiceOperation publishedRestServiceOperation, DragEventArgs args)
        {
            // Only a single dragged Microflow allows a Move effect, and any other payload shows
            // None, so OnDrop rarely sees other data.
            args.Effects = this.dragDropHelper.GetSingle<object>(args.Data) is Modeler.Microflows.Microflow ? DragEffects.Move : DragEffects.None;
        }
    }
}
