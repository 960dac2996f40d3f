/*
 * Puts a directory under SVN version control, first adding each unversioned ancestor, since
 * Subversion can only add a path whose parent is already versioned.
 */
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using System.IO;

namespace Zenranix.Modeler.VersionControl.Operations
{
  [Service]
  internal class SvnAddFolderOperation : IAddFolderOperation
  {
    private readonly ISvnProjectVersioningInfoProvider projectVersioningInfoProvider;
    private readonly ISvnConnector svnConnector;

    public SvnAddFolderOperation(ISvnProjectVersioningInfoProvider projectVersioningInfoProvider, ISvnConnector svnConnector)
    {
      this.projectVersioningInfoProvider = projectVersioningInfoProvider;
      this.svnConnector = svnConnector;
    }

    public void Execute(DirectoryInfo directoryInfo) => this.AddDirectory(directoryInfo);

    /// <summary>
    /// Recurses up the parents until it finds a versioned one, then adds on the way back down. For
    /// example, with wc/a/b where only wc is versioned, a is added before b. Directories that are
    /// already versioned are skipped.
    /// </summary>
    private void AddDirectory(DirectoryInfo directory)
    {
      DirectoryInfo parent = directory.Parent.ThrowIfNull<DirectoryInfo>();
      if (!this.IsVersioned(parent.FullName))
        this.AddDirectory(parent);
      if (this.IsVersioned(directory.FullName))
        return;
      this.svnConnector.Add(directory);
    }

    private bool IsVersioned(string filePath) => this.projectVersioningInfoProvider.TryGetInfo(filePath).Successful;

    public (System.Type type, VersionControlSystem system) Signature => (typeof (IAddFolderOperation), VersionControlSystem.Svn);
  }
}
