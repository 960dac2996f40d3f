/*
 * Builds an ImportProjectForm from a suggested name and two flags.
 */
namespace Zenranix.Modeler.ProjectHandling
{
    public interface IImportProjectFormFactory
    {
        ImportProjectForm CreateImportProjectForm(string suggestedNewProjectName, bool isAppStoreDownload, bool suggestToUploadToSprintr);
    }
}
