/*
 * Asks whether to create an MDA for a project, yielding a result or nothing, given a commit
 * predicate.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.Deployment.Mda
{
    public interface IMdaDialog
    {
        Option<CreateMdaResult> AskToCreate(IProject project, Func<ICommitInfo, bool> checkCommit);
    }
}
