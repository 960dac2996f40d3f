/*
 * Immutable input that identifies a project by name, directory and project file path for a file
 * management operation. None of the three strings is checked.
 */
namespace Zenranix.Modeler.Core.VersionControl.Operations.Requests
{
    public class DoFileManagementRequest
    {
        public DoFileManagementRequest(string projectName, string projectDirectory, string projectFilePath)
        {
            ProjectName = projectName;
            ProjectDirectory = projectDirectory;
            ProjectFilePath = projectFilePath;
        }

        public string ProjectName { get; }
        public string ProjectDirectory { get; }
        public string ProjectFilePath { get; }
    }
}
