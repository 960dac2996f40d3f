using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks
{
    [UINameAttribute("Building block")]
    public class BuildingBlockIdentifier : NamedDocumentIdentifier<BuildingBlockIdentifier, BuildingBlock>
    {
        /// <summary>
        /// The building block name must be unique within the given module.
        /// </summary>
        public BuildingBlockIdentifier(ModuleIdentifier moduleIdentifier, string buildingBlockName) : base(moduleIdentifier, buildingBlockName)
        {
        }
    }
}
