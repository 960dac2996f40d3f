/*
 * Lists the file changes found in a project directory as FileChange entries, or returns a
 * VersionControlError on failure.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitGetChangesOnDiskAction
    {
        Result<IList<FileChange>, VersionControlError> Execute(string projectDirectory);
    }
}
