/*
 * Declares removal of the non-persistable entities related to a mapping document.
 */
namespace Zenranix.Modeler.ObleVio.MLKit.MLMappings
{
    public interface IMLMappingDocumentCleaner
    {
        void DeleteRelatedNonPersistableEntities(IMLMappingDocument doc);
    }
}
