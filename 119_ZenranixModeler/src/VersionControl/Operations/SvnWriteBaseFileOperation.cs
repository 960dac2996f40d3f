/*
 * Writes the BASE revision of an SVN working-copy file, which is its pristine copy without local
 * edits, into a newly created destination file. A short-lived local client does the write.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using SharpSvn;
using System.IO;

namespace Zenranix.Modeler.VersionControl.Operations
{
  [Service]
  internal class SvnWriteBaseFileOperation : IWriteBaseFileOperation
  {
    private readonly ISvnLocalClientFactory svnLocalClientFactory;
    private readonly IFileSystem fileSystem;

    public SvnWriteBaseFileOperation(
      ISvnLocalClientFactory svnLocalClientFactory,
      IFileSystem fileSystem)
    {
      this.svnLocalClientFactory = svnLocalClientFactory;
      this.fileSystem = fileSystem;
    }

    public Result Execute(
      string versionedFilePath,
      string destinationPath)
    {
      // The destination is opened before the try, so a failure to create it propagates instead of
      // becoming a Failure result. Once it is opened, the finally block disposes it on every path.
      Stream stream = this.fileSystem.OpenNewFileForWriting(destinationPath);
      try
      {
        using (ISvnClient localClient = this.svnLocalClientFactory.CreateLocalClient())
        {
          localClient.Write(new SvnPathTarget(versionedFilePath, SvnRevision.Base), stream);
          return Result.Success();
        }
      }
      catch (SvnException ex)
      {
        // If the write fails, the destination file has already been created and stays in place.
        return Result.Failure((System.Exception) ex, "An error occurred while writing the base file.");
      }
      finally
      {
        stream?.Dispose();
      }
    }

    public (System.Type type, VersionControlSystem system) Signature => (typeof (IWriteBaseFileOperation), VersionControlSystem.Svn);
  }
}
