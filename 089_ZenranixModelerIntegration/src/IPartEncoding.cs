/*
 * Document object owned by an operation that names one message part and its XSD type.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration
{
    [ModelInterface("WebServices", "PartEncoding")]
    public interface IPartEncoding 
        : IDocumentObject<IOperationInfo>
    {
        string PartName { get; set; }
        string PartXsdType { get; set; }
    }
}
