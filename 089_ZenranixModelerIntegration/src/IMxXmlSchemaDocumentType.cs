using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The document type of MxXmlSchema documents, as the services that make or name them ask for it.
    /// </summary>
    public interface IMxXmlSchemaDocumentType : INamedDocumentType
    {
    }
}
