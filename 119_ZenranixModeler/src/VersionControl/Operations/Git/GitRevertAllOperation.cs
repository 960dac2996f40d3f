/*
 * Discards all changes to tracked files in the project repository by hard-resetting the index and
 * working tree to the current head commit. A hard reset leaves untracked files in place.
 * LibGit2Sharp exceptions are not caught here and reach the caller.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    internal class GitRevertAllOperation :
        IRevertAllOperation
    {
        public Result<Nothing, VersionControlError> Execute(string projectDirectory)
        {
            using (var repo = new Repository(projectDirectory))
            {
                repo.Reset(ResetMode.Hard, repo.Head.Tip);
                return NewResult.Ok();
            }
        }
        
        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IRevertAllOperation), VersionControlSystem.Git); 
    }
}
