/*
 * Performs file and directory moves, deletions and reverts through SVN for paths that are under
 * SVN version control. CanHandle decides whether a path belongs here by asking the versioning info
 * provider, and reverts route SVN exceptions to the shared handler.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using SharpSvn;
using System.IO;

namespace Zenranix.Modeler.VersionControl.Svn
{
	[Service]
	internal class SvnVersionedResourceHandler : IVersionedResourceHandler
	{
		private readonly ISvnProjectVersioningInfoProvider svnProjectVersioningInfoProvider;
		private readonly ISvnConnector svnConnector;
		private readonly ISvnExceptionHandler svnExceptionHandler;

		public SvnVersionedResourceHandler(ISvnProjectVersioningInfoProvider svnProjectVersioningInfoProvider, ISvnConnector svnConnector, ISvnExceptionHandler svnExceptionHandler)
		{
			this.svnProjectVersioningInfoProvider = svnProjectVersioningInfoProvider;
			this.svnConnector = svnConnector;
			this.svnExceptionHandler = svnExceptionHandler;
		}

		public void MoveFile(string srcFilePath, string dstFilePath)
		{
			this.svnConnector.Move(srcFilePath, dstFilePath);
		}

		public void MoveDirectory(string srcDir, string dstDir)
		{
			// The destination's parent must exist as a directory path; the move needs a parent
			// that SVN knows about.
			DirectoryInfo directoryInfo = new DirectoryInfo(dstDir).Parent.ThrowIfNull<DirectoryInfo>();
			// An unversioned parent is added first; without it, SVN would have no versioned target
			// for the move.
			if (!this.IsVersioned(directoryInfo.FullName))
			{
				this.svnConnector.Add(directoryInfo);
			}
			this.svnConnector.Move(srcDir, dstDir);
		}

		public void DeleteFile(string filePath)
		{
			this.svnConnector.Delete(filePath);
		}

		public void DeleteDirectory(string dir)
		{
			this.svnConnector.Delete(dir);
		}

		public void Revert(string path)
		{
			try
			{
				this.svnConnector.Revert(path);
			}
			catch (SvnException innerException)
			{
				// The handler receives the original SVN exception and a message that names the
				// path being reverted.
				this.svnExceptionHandler.HandleSvnException(innerException, "An error occurred while reverting '" + path + "'.");
			}
		}

		public bool CanHandle(string path)
		{
			return this.IsVersioned(path);
		}

		/// <summary>
		/// A path counts as versioned only when the provider finds its versioning info
		/// successfully.
		/// </summary>
		private bool IsVersioned(string path)
		{
			return this.svnProjectVersioningInfoProvider.TryGetInfo(path).Successful;
		}
	}
}
