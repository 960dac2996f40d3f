/*
 * UI-side uploads: a new project upload that reports success as a bool, and upload-then-open for
 * an existing project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
    public interface IProjectUploaderUI
    {
        bool UploadNewProject(IProject project, UploadProjectInfo uploadProjectInfo);
        void UploadAndOpenExistingProject(IProject project);
    }
}
