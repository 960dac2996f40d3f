/*
 * Declares a tensor mapping element with identity, name, storage and context contracts, and
 * exposes its typed identifier.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit
{
    public interface ITensorMappingElement : IIdentifiable, INamedObject, IStorageObject, IHasContext
    {
        TensorMappingElementIdentifier Identifier { get; }
    }
}
