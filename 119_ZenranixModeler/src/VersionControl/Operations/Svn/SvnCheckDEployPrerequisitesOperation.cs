/*
 * Checks deploy prerequisites for an SVN project by asking the on-disk changes action for the
 * project directory's changes and condensing that list into a DeployPrerequisitesResult. An error
 * from the action is passed through unchanged. A VersionControlException thrown along the way is
 * turned into an error by the SVN exception handler.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Svn;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
  [Service]
  internal class SvnCheckDeployPrerequisitesOperation : ICheckDeployPrerequisitesOperation
  {
    private readonly ISvnExceptionHandler svnExceptionHandler;
    private readonly ISvnGetChangesOnDiskAction svnGetChangesOnDiskAction;

    public SvnCheckDeployPrerequisitesOperation(
      ISvnExceptionHandler svnExceptionHandler,
      ISvnGetChangesOnDiskAction svnGetChangesOnDiskAction)
    {
      this.svnExceptionHandler = svnExceptionHandler;
      this.svnGetChangesOnDiskAction = svnGetChangesOnDiskAction;
    }

    public Result<DeployPrerequisitesResult, VersionControlError> Execute(
      string projectDirectory)
    {
      try
      {
        Result<System.Collections.Generic.IReadOnlyList<FileChange>, VersionControlError> result = this.svnGetChangesOnDiskAction.Execute(projectDirectory);
        VersionControlError errorValue;
        // IsError pulls the error out of the action's result so it can be re-wrapped under this
        // operation's result type.
        if (ResultOkErrorUtil.IsError<System.Collections.Generic.IReadOnlyList<FileChange>, VersionControlError>(result, out errorValue))
          return (Result<DeployPrerequisitesResult, VersionControlError>) NewResult.Error<VersionControlError>(errorValue);
        // The first flag is always false here. The second is true as soon as the list holds at
        // least one change, so an empty list gives (false, false).
        return (Result<DeployPrerequisitesResult, VersionControlError>) NewResult.Ok<DeployPrerequisitesResult>(new DeployPrerequisitesResult(false, result.OkValue.Any<FileChange>()));
      }
      catch (VersionControlException ex)
      {
        return (Result<DeployPrerequisitesResult, VersionControlError>) NewResult.Error<VersionControlError>(this.svnExceptionHandler.ConvertToVersionControlError(ex));
      }
    }

    public (System.Type type, VersionControlSystem system) Signature => (typeof (ICheckDeployPrerequisitesOperation), VersionControlSystem.Svn);
  }
}
