/*
 * Refuses the versioned MDA step while the current Git branch has local commits that are not yet
 * pushed to its tracked branch, and otherwise returns Ok.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using Zenranix.Modeler.Utility;
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.Operations.Git {

    [Service]
    internal class GitCheckVersionedMdaPrerequisitesOperation : ICheckVersionedMdaPrerequisitesOperation {
        
        public Result<Nothing, VersionControlError> Execute(string projectDirectory) {
            using (var repository = new Repository(projectDirectory)) {
                // AheadBy is null when the head tracks no branch, and GetValueOrDefault turns that
                // into 0. An untracked branch therefore passes the check.
                if (repository.Head.TrackingDetails.AheadBy.GetValueOrDefault() > 0)
                    return NewResult.Error(new VersionControlError(Properties.Resources.LocalCommitsMdaError));
            }

            return NewResult.Ok();
        }

        public (Type, VersionControlSystem) Signature => 
            (typeof(ICheckVersionedMdaPrerequisitesOperation), VersionControlSystem.Git);

    }
}
