/*
 * Binds the EntityStructures$ExposedAttribute model class to a type with no data; its constructor
 * ignores the container.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelClass("EntityStructures", "ExposedAttribute")]
    public sealed class OldExposedAttribute
    {
        public OldExposedAttribute(IDocumentObject container)
        {
            
        }
    }

}
