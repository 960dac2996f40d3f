/*
 * Extends the mapping document contract with an identifier and an optional parameter, set either
 * by entity id or by data type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Integration
{
    public interface IImportMapping : IMappingDocument
    {
        ImportMappingIdentifier Identifier { get; }
        EntityIdentifier ParameterEntityId { get; set; }
        bool HasParameter { get; }
        DataType ParameterDataType { get; set; }
    }
}
