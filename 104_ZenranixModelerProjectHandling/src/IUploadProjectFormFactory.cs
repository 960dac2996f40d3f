/*
 * Creates an UploadProjectForm with a suggested project name.
 */
namespace Zenranix.Modeler.ProjectHandling
{
    internal interface IUploadProjectFormFactory
    {
        UploadProjectForm Create(string suggestedProjectName);
    }
}
