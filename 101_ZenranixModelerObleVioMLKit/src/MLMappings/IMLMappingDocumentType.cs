/*
 * Marker interface tying the mapping document type to the named document type contract.
 */
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    public interface IMLMappingDocumentType : INamedDocumentType
    {
    }
}
