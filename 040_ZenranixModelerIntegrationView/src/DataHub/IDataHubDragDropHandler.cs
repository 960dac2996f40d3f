/*
 * Handles dragging an entity out of a tree whose nodes carry EntitySourceInfo.
 */
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.DataHub.Catalog;

namespace Zenranix.Modeler.Integration.View.DataHub
{
    public interface IDataHubDragDropHandler
    {
        void OnDragEntity(object sender, TreeMouseEventArgs<EntitySourceInfo> e);
    }
}
