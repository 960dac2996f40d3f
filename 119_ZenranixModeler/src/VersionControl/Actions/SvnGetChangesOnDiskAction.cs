/*
 * Lists changed files in an SVN working copy through the connector and converts each change to a
 * FileChange with FileChange.FromChange.
 */
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Svn;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Actions
{
    [Service]
    internal class SvnGetChangesOnDiskAction : ISvnGetChangesOnDiskAction
    {
        private readonly ISvnConnector svnConnector;

        public SvnGetChangesOnDiskAction(ISvnConnector svnConnector)
        {
            this.svnConnector = svnConnector;
        }

        public Result<IReadOnlyList<FileChange>, VersionControlError> Execute(string projectDirectory)
        {
            var loadIgnoredEntities = false;
            var noRecursive = false;

            // Both switches are false and are passed in the order noRecursive, then
            // loadIgnoredEntities, so swapping the variables changes nothing today but the order
            // must match the connector's parameters.
            var changes = svnConnector.GetChanges(projectDirectory, noRecursive, loadIgnoredEntities)
                .Select(FileChange.FromChange)
                .ToList();

            return NewResult.Ok<IReadOnlyList<FileChange>>(changes);
        }
    }
}
