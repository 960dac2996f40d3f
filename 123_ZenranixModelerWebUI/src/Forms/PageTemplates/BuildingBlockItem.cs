using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;

namespace Zenranix.Modeler.WebUI.Forms.PageTemplates
{
    /// <summary>
    /// A building block as offered in the toolbox lists: the building block document and the full
    /// name (module and name) under which it is known.
    /// </summary>
    public sealed class BuildingBlockItem
    {
        public BuildingBlockItem(BuildingBlock buildingBlock)
        {
            BuildingBlock = buildingBlock;
            FullName = buildingBlock.GetModule().Name + "." + buildingBlock.Name;
        }

        public BuildingBlock BuildingBlock { get; }

        public string FullName { get; }
    }
}
