/*
 * Uploads a project for the first time to a Sprintr project, returning success, or uploads the
 * current project.
 */
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.VersionControl
{
    public interface IRevUploader
    {
        bool InitialProjectUpload(ISprintrProject sprintrProject);
        void UploadCurrentProject();
    }
}
