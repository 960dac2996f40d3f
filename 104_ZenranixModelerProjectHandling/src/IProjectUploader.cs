/*
 * Uploads a new or an existing project using the given UploadProjectInfo, and reports the outcome
 * as a Result.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ProjectHandling
{
    internal interface IProjectUploader
    {
        Result UploadNewProject(IProject project, UploadProjectInfo uploadProjectInfo);
        Result UploadExistingProject(IProject project, UploadProjectInfo uploadProjectInfo);
    }
}
