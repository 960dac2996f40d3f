/*
 * Creates tile controls for tool view models and subscribes each new tile's BeginDragDrop to the
 * shared drag-drop handler.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls.Containers.Bindable;

#pragma warning disable CS0067

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    internal class ToolboxTileItemTemplateBuilder : ItemTemplateBuilder<ToolboxTile, ToolboxTileViewModel>
    {
        public ToolboxTileItemTemplateBuilder(IToolboxDragDropHandler toolboxDragDropHandler)
        {
            this.toolboxDragDropHandler = toolboxDragDropHandler;
        }

        protected override ToolboxTile DoCreate()
        {
            var toolboxTile = base.DoCreate();
            // Runs once per created tile, so OnBeginDragTool receives the tile as sender together
            // with its tool.
            toolboxTile.BeginDragDrop += toolboxDragDropHandler.OnBeginDragTool;

            return toolboxTile;
        }

        private readonly IToolboxDragDropHandler toolboxDragDropHandler;
    }
}
