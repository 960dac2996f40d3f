/*
 * One parameter of a mapping microflow call. It holds the parameter identifier, a settable parent
 * level, and the element path that supplies its value. It can be checked and report its usages.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("Mappings", "MappingMicroflowCallParameter")]
    public interface IMappingMicroflowParameter : IDocumentObject, ICheckable, IHasUsages
    {
        MicroflowParameterIdentifier ParameterId { get; set; }

        int LevelOfParent { get; set; }

        IElementPath ValueElementPath { get; }
    }
}
