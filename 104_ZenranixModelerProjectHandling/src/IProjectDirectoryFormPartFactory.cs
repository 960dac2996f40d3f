/*
 * Creates a ProjectDirectoryFormPart; the suggested project name defaults to empty.
 */
namespace Zenranix.Modeler.ProjectHandling
{
    public interface IProjectDirectoryFormPartFactory
    {
        ProjectDirectoryFormPart Create(string suggestedProjectName = "");
    }
}
