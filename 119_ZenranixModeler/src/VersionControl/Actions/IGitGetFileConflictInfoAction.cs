/*
 * Looks up conflict information for a project file in a Git repository and returns an Option that
 * may be empty.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using LibGit2Sharp;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitGetFileConflictInfoAction
    {
        Option<FileConflictInfo> Execute(IRepository repository, string projectFilePath);
    }
}
