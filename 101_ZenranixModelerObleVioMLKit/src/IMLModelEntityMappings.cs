using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit
{
    /// <summary>
    /// A stored, named input or output side of a model mapping, identified by its own identifier type.
    /// </summary>
    public interface IMLModelEntityMappings : IIdentifiable, INamedObject, IStorageObject, IHasContext
    {
        MLModelEntityMappingsIdentifier Identifier { get; }
    }
}
