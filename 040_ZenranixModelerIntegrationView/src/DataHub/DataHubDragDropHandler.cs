/*
 * Starts a copy drag of the entity selected in a Data Hub tree and turns metadata parse failures
 * into an error dialog. The selected entity is wrapped in an entities source and a domain model
 * operation, which the drag-drop helper then carries. Any other failure is rethrown unchanged.
 */
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DataHub.Catalog;
using Zenranix.Modeler.Integration.DataContract.Parsers;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    [Service]
    public class DataHubDragDropHandler : IDataHubDragDropHandler
    {
        private readonly IDragDropHelper dragDropHelper;
        private readonly IDialogs dialogs;
        private readonly IEnumerable<IDataHubEntitySourceServiceHandler> serviceHandlers;
        private readonly IDataHubDataManager dataHubDataManager;

        public DataHubDragDropHandler(IDragDropHelper dragDropHelper, IDialogs dialogs, IEnumerable<IDataHubEntitySourceServiceHandler> serviceHandlers, IDataHubDataManager dataHubDataManager)
        {
            this.dragDropHelper = dragDropHelper;
            this.dialogs = dialogs;
            this.dataHubDataManager = dataHubDataManager;
            this.serviceHandlers = serviceHandlers;
        }

        public void OnDragEntity(object sender, TreeMouseEventArgs<EntitySourceInfo> e)
        {
            // The sender must be a Tree of EntitySourceInfo; any other sender makes this cast
            // throw.
            var tree = (Tree<EntitySourceInfo>)sender;

            var operation = new DataHubDomainModelOperation(new DataHubEntitiesSource(tree.ViewModel.SelectedElement, serviceHandlers, dataHubDataManager), dialogs);

            try
            {
                // Marked handled before the drag starts, so the event is handled even if the drag
                // throws.
                e.Handled = true;
                dragDropHelper.StartDragDrop(tree, operation, Eto.Forms.DragEffects.Copy);
            }
            catch (ProgressException ex) when (ex.InnerException is System.AggregateException aggregateException)
            {
                // Flatten unwraps nested aggregates, so a ParseException at any depth is found;
                // the first one supplies the dialog text.
                var parseException = aggregateException.Flatten().InnerExceptions.OfType<ParseException>().FirstOrDefault();
                if (parseException != null)
                {
                    dialogs.Error("Parsing the OData metadata failed.", parseException.Message);
                }
                else
                {
                    // Rethrows with the original stack when no parse error is found.
                    throw;
                }
            }
        }
    }
}
