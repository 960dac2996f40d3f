/*
 * Builds one ToolboxCategoryView per category item and hands each new view the shared tile
 * template builder, so tiles in every category are created the same way.
 */
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Containers;
using Zenranix.Modeler.Controls.Containers.Bindable;

namespace Zenranix.Modeler.Core.View.ToolWindows
{
    class ToolboxCategoryItemTemplateBuilder : ItemTemplateBuilder<ToolboxCategoryView, ToolboxCategoryViewModel>
    {
        private readonly IItemTemplateBuilder<ToolboxTile, ToolboxTileViewModel> tileItemTemplateBuilder;

        public ToolboxCategoryItemTemplateBuilder(IItemTemplateBuilder<ToolboxTile, ToolboxTileViewModel> tileItemTemplateBuilder)
        {
            this.tileItemTemplateBuilder = tileItemTemplateBuilder;
        }

        protected override ToolboxCategoryView DoCreate() => new ToolboxCategoryView(tileItemTemplateBuilder);

    }
}
