/*
 * Declares building, from a project file path, the pair of remote repository and local branch, and
 * returns None when no such pair can be created.
 */
using Zenranix.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public interface ILocalCheckoutFactory
    {
        Option<(IRemoteRepository, ILocalGitBranch)> TryCreate(string projectFilePath);
    }
}
