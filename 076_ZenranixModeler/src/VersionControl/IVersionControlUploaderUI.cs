/*
 * Uploads a project to Team Server, either into a newly created repository or as an existing local
 * project.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.SprintrConnector;

namespace Zenranix.Modeler.VersionControl
{
  public interface IVersionControlUploaderUI
  {
    bool UploadNewProject(IProject project, ISprintrProject sprintrProject);

    void UploadExistingProject(IProject project);
  }
}
