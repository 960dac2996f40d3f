/*
 * Pushes the project's repository to its remote by opening it at the project folder and handing it
 * to the push action, whose result is returned unchanged. The repository is disposed as soon as
 * the action returns, so the action must be done with it by then.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Core.VersionControl.Operations;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;
using LibGit2Sharp;
using Zenranix.Modeler.VersionControl.Actions;

namespace Zenranix.Modeler.VersionControl.Operations.Git
{
    [Utility.Service]
    internal class GitPushChangesOperation : 
        IPushChangesOperation
    {
        private readonly IGitPushAction gitPushAction;

        public GitPushChangesOperation(IGitPushAction gitPushAction)
        {
            this.gitPushAction = gitPushAction;
        }

        public Result<Nothing, VersionControlError> Execute(string projectDirectory)
        {
            using (var repo = new Repository(projectDirectory))
            {
                return this.gitPushAction.Execute(repo);
            }
        }
        
        public (Type Interface, VersionControlSystem VersionControlSystem) Signature => (typeof(IPushChangesOperation), VersionControlSystem.Git); 
    }
}
