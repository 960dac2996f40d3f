/*
 * Lists the file changes on disk for a project directory inside a Git repository. It returns a
 * read-only list of FileChange or a VersionControlError.
 */
using System.Collections.Generic;
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitGetChangesOnDiskAction
    {
        /// <summary>
        /// This action takes the IRepository interface, whereas the fetch and push actions take the
        /// concrete Repository.
        /// </summary>
        Result<IReadOnlyList<FileChange>, VersionControlError> Execute(IRepository repo, string
                                                                                              projectDirectory);
    }
}
