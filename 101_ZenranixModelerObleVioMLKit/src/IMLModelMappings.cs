/*
 * Declares a mapping set that is identifiable, named, storable and context-aware, and that exposes
 * its typed identifier.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit
{
    public interface IMLModelMappings : IIdentifiable, INamedObject, IStorageObject, IHasContext
    {
        MLModelMappingsIdentifier Identifier { get; }
    }
}
