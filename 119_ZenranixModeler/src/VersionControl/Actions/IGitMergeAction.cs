/*
 * Merges a feature branch into a repository with a given signature and fast-forward strategy. It
 * returns LibGit2Sharp's MergeResult directly rather than a wrapped Result.
 */
using LibGit2Sharp;
using Zenranix.Common;
using Zenranix.Modeler.Core.Logging;
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;

using static Zenranix.Modeler.Utility.Result;

namespace Zenranix.Modeler.VersionControl.Actions
{
    internal interface IGitMergeAction
    {
        MergeResult Merge(IRepository repo, Branch featureBranch, Signature signature, FastForwardStrategy fastForwardStrategy);
    }
}
