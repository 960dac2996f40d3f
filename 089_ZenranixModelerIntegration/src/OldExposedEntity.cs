/*
 * Binds the EntityStructures$ExposedEntity model class to a type with no data; its constructor
 * ignores the container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("EntityStructures", "ExposedEntity")]
    public sealed class OldExposedEntity
    {
        public OldExposedEntity(IDocumentObject container)
        {
            
        }
    }

}
