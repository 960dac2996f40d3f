/*
 * Builds the control for a toolbox tab in the requested mode, handing the shared drag-drop handler
 * to the list view directly and to the tile view through nested category and tile template
 * builders.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    [Service]
    internal class ToolboxViewFactory : IToolboxViewFactory
    {
        public ToolboxViewFactory(IToolboxDragDropHandler toolboxDragDropHandler)
        {
            this.toolboxDragDropHandler = toolboxDragDropHandler;
        }

        /// <summary>
        /// Only ListMode and TileMode map to views; zero, TileAndListMode and any other value throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Control Create(ToolboxTabMode toolboxTabMode) => toolboxTabMode switch
        {
            ToolboxTabMode.ListMode => new ToolboxListModeView(toolboxDragDropHandler),
            ToolboxTabMode.TileMode => new ToolboxTileModeView(new ToolboxCategoryItemTemplateBuilder(new ToolboxTileItemTemplateBuilder(toolboxDragDropHandler))),
            _ => throw new ArgumentOutOfRangeException(nameof(toolboxTabMode), toolboxTabMode, null)
        };

        private readonly IToolboxDragDropHandler toolboxDragDropHandler;
    }
}
