/*
 * Reports the file changes in a git project's working directory by handing the directory to the
 * on-disk changes action and returning its result unchanged, with no conversion step in between;
 * Signature ties this service to the injected git system.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Actions;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using Zenranix.Modeler.VersionControl.Git;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{

    [Service]
    internal class GitGetChangesOnDiskOperation : IGetChangesOnDiskOperation
    {
        private readonly IGitGetChangesOnDiskAction getChangesOnDiskAction;
        private readonly IGitVersionControlSystem system;

        public GitGetChangesOnDiskOperation(IGitGetChangesOnDiskAction getChangesOnDiskAction, IGitVersionControlSystem system)
        {
            this.system = system;
            this.getChangesOnDiskAction = getChangesOnDiskAction;
        }

        public (Type, IVersionControlSystem) Signature => (typeof(IGetChangesOnDiskOperation), system);

        /// <summary>
        /// Both outcomes pass through untouched: the list of FileChange on success and the
        /// VersionControlError on failure.
        /// </summary>
        public Result<IList<FileChange>, VersionControlError> Execute(string projectDirectory) => this.getChangesOnDiskAction.Execute(projectDirectory);
    }

}
