/*
 * Carries a fixed project name and a target working copy for an upload; the constructor sets both
 * once.
 */
using Zenranix.Modeler.VersionControl;

namespace Zenranix.Modeler.ProjectHandling
{
  public class OwnServerProjectInfo : UploadProjectInfo
  {
    public OwnServerProjectInfo(string projectName, IWorkingCopy targetWorkingCopy)
    {
      TargetWorkingCopy = targetWorkingCopy;
      ProjectName = projectName;
    }

    public override string ProjectName { get; }
  }
}
