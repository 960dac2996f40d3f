/*
 * A typed identifier for an entity structure document, made from the owning module's identifier
 * and the document name. It adds nothing to its generic named-document base.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [UINameAttribute("Entity structure")]
    public class EntityStructureIdentifier: NamedDocumentIdentifier<EntityStructureIdentifier, EntityStructure>
    {
        public EntityStructureIdentifier(ModuleIdentifier moduleIdentifier, string jsonStructureName) :
            base(moduleIdentifier, jsonStructureName)
        { }
    }

}
