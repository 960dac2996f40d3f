/*
 * Parses local branch names, in either the full "refs/heads/..." form or the bare form, into an
 * immutable reference that also serves as a remote branch reference. TryParse reports failure
 * through its return value and a null out value, and From throws an ArgumentException instead.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Git.Branches
{
    /// <summary>
    /// Generally, a branch reference for local branches
    /// Can also be in the form of refs/remotes/origin/myBranch-2 but only if it has a local tracking branch
    /// </summary>
    public class WorkingBranchRef : IWorkingBranchRef, IRemoteBranchRef
    {
        public string CanonicalName { get; }
        public string Name { get; }
        public string FriendlyName { get; }

        public static WorkingBranchRef From(string name)
        {
            if (!TryParse(name, out var localBranchRef))
            {
                throw new ArgumentException($"{name} is not a valid local branch reference");
            }

            return localBranchRef;
        }

        public static bool TryParse(string name, [NotNullWhen(true)]out WorkingBranchRef? localBranchRef)
        {
            // A short remote name such as "origin/dev" is rejected here, before the refs check
            // runs.
            if (name.StartsWith("origin/"))
            {
                localBranchRef = null;
                return false;
            }

            var friendlyName = name;
            var name2 = name;
            var canoninalName = name;

            // Both "refs/heads/dev" and "dev" give CanonicalName "refs/heads/dev" with Name and
            // FriendlyName "dev", while a ref like "refs/remotes/origin/dev" fails.
            if (name.StartsWith("refs"))
            {
                if (!name.StartsWith("refs/heads/"))
                {
                    localBranchRef = null;
                    return false;
                }

                name2 = name.Replace("refs/heads/", string.Empty);
                friendlyName = name2;
            }
            else
            {
                canoninalName = $"refs/heads/{name}";
            }

            localBranchRef = new WorkingBranchRef(canoninalName, name2, friendlyName);
            return true;
        }

        private WorkingBranchRef(string canonicalName, string friendlyName, string name)
        {
            this.CanonicalName = canonicalName;
            this.FriendlyName = friendlyName;
            this.Name = name;
        }
    }
}
