/*
 * Declares the contract for removing non-persistable entities tied to a mapping document.
 */
namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    public interface IMLMappingDocumentCleaner
    {
        void DeleteRelatedNonPersistableEntities(IMLMappingDocument docum);
    }
}
