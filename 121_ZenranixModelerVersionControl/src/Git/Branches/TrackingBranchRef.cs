/*
 * Parses remote-tracking branch names into an immutable reference, accepting either a full
 * "refs/remotes/..." ref or a short "origin/..." name. TryParse reports failure through its return
 * value and a null out value, and From turns the same failure into an ArgumentException.
 */
using System;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Git.Branches
{

    /// <summary>
    /// Generally, a branch reference when it does not have a local tracking branch
    /// refs/remotes/origin/myBranch-2
    /// origin/myBranch-2
    /// </summary>
    public class TrackingBranchRef : ITrackingBranchRef
    {
        public string CanonicalName { get; }

        public string Name { get; }
        public string FriendlyName { get; }
        
        /// <summary>
        /// Both accepted forms give the same reference: "refs/remotes/origin/x" and "origin/x" each
        /// end up with CanonicalName "refs/remotes/origin/x", FriendlyName "origin/x" and Name "x".
        /// </summary>
        public static bool TryParse(string name, out TrackingBranchRef localBranchRef)
        {
            var friendlyName = name;
            var name2 = name;
            var canoninalName = name;

            // Refs outside refs/remotes/, such as "refs/heads/x", are rejected, and so is any name
            // without the "origin/" prefix.
            if (name.StartsWith("refs"))
            {
                if (!name.StartsWith("refs/remotes/"))
                {
                    localBranchRef = null;
                    return false;
                }
                canoninalName = name.Replace("refs/remotes/", string.Empty);
                friendlyName = canoninalName.Replace("origin/", string.Empty);
            } 
            else if (name.StartsWith("origin/") )
            {
                friendlyName = name.Replace("origin/", string.Empty);
                name2 = "refs/remotes/" + name;
            }
            else
            {
                localBranchRef = null;
                return false;
            }

            localBranchRef = new TrackingBranchRef(name2, canoninalName, friendlyName);
            return true;
        }
        
        public static TrackingBranchRef From(string name)
        {
            if (!TryParse(name, out var localBranchRef))
            {
                throw new ArgumentException($"{name} is not a valid tracking branch reference");
            }

            return localBranchRef;
        }
        
        TrackingBranchRef(string canonicalName, string friendlyName, string name)
        {
            this.CanonicalName = canonicalName;
            this.FriendlyName= friendlyName;
            this.Name = name;
        }
    }
}
