/*
 * Reverts local modifications in an SVN project directory through the connector and returns an
 * empty Ok on success.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Operations
{
  [Service]
  public class SvnRevertAllOperation : IRevertAllOperation
  {
    private readonly ISvnConnector svnConnector;
    private readonly ISvnExceptionHandler svnExceptionHandler;

    public SvnRevertAllOperation(
      ISvnConnector svnConnector,
      ISvnExceptionHandler svnExceptionHandler)
    {
      this.svnConnector = svnConnector;
      this.svnExceptionHandler = svnExceptionHandler;
    }

    public Result<Nothing, VersionControlError> Execute(string projectDirectory)
    {
      try
      {
        // How far the revert reaches below the directory is left to the connector.
        this.svnConnector.Revert(projectDirectory);
        return NewResult.Ok();
      }
      catch (SvnException ex)
      {
        // Only SvnException is converted, with a fixed message, into an error result; any other
        // exception from the connector propagates.
        return NewResult.Error(this.svnExceptionHandler.ConvertToVersionControlError(ex, "An error occurred while reverting the project."));
      }
    }

    /// <summary>
    /// Identifies this as the SVN implementation of IRevertAllOperation.
    /// </summary>
    public (System.Type type, VersionControlSystem system) Signature => (typeof (IRevertAllOperation), VersionControlSystem.Svn);
  }
}
