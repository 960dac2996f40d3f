/*
 * Builds project views, giving each one the drag-drop handler that was injected once into this
 * service. The caller supplies only the view model.
 */
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    [Service]
    class DataHubProjectViewFactory : IDataHubProjectViewFactory
    {
        private readonly IDataHubDragDropHandler dragDropHandler;
        
        public DataHubProjectViewFactory(IDataHubDragDropHandler dragDropHandler)
        {
            this.dragDropHandler = dragDropHandler;
        }
        
        public IDataHubProjectView Create(DataHubProjectViewModel viewModel)
        {
            return new DataHubProjectView(viewModel, dragDropHandler);
        }
    }
}
