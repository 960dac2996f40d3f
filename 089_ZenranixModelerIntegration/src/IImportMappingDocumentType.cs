using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Integration
{
    /// <summary>
    /// The document type of ImportMapping documents, as the services that make or name them ask for it.
    /// </summary>
    public interface IImportMappingDocumentType : INamedDocumentType
    {
    }
}
