/*
 * Lists the file changes on disk for an SVN project directory, returning a read-only list of
 * FileChange or a VersionControlError. Unlike the Git action, it needs only the directory and no
 * repository object.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface ISvnGetChangesOnDiskAction
    {
        Result<IReadOnlyList<FileChange>, VersionControlError> Execute(
            string projectDirectory);
    }
}
