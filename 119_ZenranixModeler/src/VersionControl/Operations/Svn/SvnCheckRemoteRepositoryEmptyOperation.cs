/*
 * Checks that an SVN remote location for a given branch line is empty, and succeeds only when it
 * is. The connector does the actual check. A non-empty location becomes an error built from a
 * resource message, and a VersionControlException thrown by the connector is converted by the SVN
 * exception handler.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.Core.VersionControl.Operations.Results;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
  [Service]
  internal class SvnCheckRemoteRepositoryEmptyOperation : ICheckRemoteRepositoryEmptyOperation
  {
    private readonly ISvnConnector svnConnector;
    private readonly ISvnExceptionHandler svnExceptionHandler;

    public SvnCheckRemoteRepositoryEmptyOperation(
      ISvnConnector svnConnector,
      ISvnExceptionHandler svnExceptionHandler)
    {
      this.svnConnector = svnConnector;
      this.svnExceptionHandler = svnExceptionHandler;
    }

    public Result<CheckRemoteRepositoryEmptyResult, VersionControlError> Execute(
      CheckRemoteRepositoryEmptyRequest request)
    {
      try
      {
        // The success branch always reports true alongside the requested branch line, so an Ok
        // result confirms emptiness; the non-empty case never reaches the Ok result.
        return !this.svnConnector.IsRemoteDirectoryEmpty(request.RemoteRepository, request.BranchLine) ? (Result<CheckRemoteRepositoryEmptyResult, VersionControlError>) NewResult.Error<VersionControlError>(new VersionControlError(Resources.CheckRemoteRepositoryEmptyError)) : (Result<CheckRemoteRepositoryEmptyResult, VersionControlError>) NewResult.Ok<CheckRemoteRepositoryEmptyResult>(new CheckRemoteRepositoryEmptyResult(request.BranchLine, true));
      }
      catch (VersionControlException ex)
      {
        // Exceptions of other types are not caught here.
        return (Result<CheckRemoteRepositoryEmptyResult, VersionControlError>) NewResult.Error<VersionControlError>(this.svnExceptionHandler.ConvertToVersionControlError(ex));
      }
    }

    public (System.Type type, VersionControlSystem system) Signature => (typeof (ICheckRemoteRepositoryEmptyOperation), VersionControlSystem.Svn);
  }
}
