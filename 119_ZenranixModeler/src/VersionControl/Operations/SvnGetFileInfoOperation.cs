/*
 * Reads an SVN working-copy path's revision through the connector and returns it as a numeric
 * Revision, where the Git variant returns a commit hash. An SvnException becomes an error result
 * with a fixed message via the exception handler, and other exceptions propagate.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Operations.Results;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api.Operations.Results;

namespace Zenranix.Modeler.VersionControl.Operations
{
  [Service]
  public class SvnGetFileInfoOperation : IGetFileInfoOperation
  {
    private readonly ISvnConnector svnConnector;
    private readonly ISvnExceptionHandler svnExceptionHandler;

    public SvnGetFileInfoOperation(ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler)
    {
      this.svnConnector = svnConnector;
      this.svnExceptionHandler = svnExceptionHandler;
    }

    public Result<VersionedFileInfo, VersionControlError> Execute(string filePath)
    {
      try
      {
        // Only the Revision number of the connector's info is kept; the other info fields are
        // discarded.
        return (Result<VersionedFileInfo, VersionControlError>) NewResult.Ok<VersionedFileInfo>(new VersionedFileInfo((Revision) Revision.Num(this.svnConnector.GetInfo(filePath).Revision)));
      }
      catch (SvnException ex)
      {
        return (Result<VersionedFileInfo, VersionControlError>) NewResult.Error<VersionControlError>(this.svnExceptionHandler.ConvertToVersionControlError(ex, "An error occurred while retrieving the versioned file info."));
      }
    }

    /// <summary>
    /// Marks this as the SVN counterpart of the same interface the Git file info operation
    /// implements.
    /// </summary>
    public (System.Type type, VersionControlSystem system) Signature => (typeof (IGetFileInfoOperation), VersionControlSystem.Svn);
  }
}
