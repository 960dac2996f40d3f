/*
 * Immutable bundle of the latest commit and revision, the local branches, and a map from each
 * branch to its latest MdaVersion.
 */
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.Core.VersionControl
{
    public class VersionedMdaData
    {
        /// <summary>
        /// The list and the dictionary are stored by reference. Lookups in LatestVersions rely on
        /// the equality that ILocalGitBranch implementations provide.
        /// </summary>
        public VersionedMdaData(ICommitInfo latestCommit, Revision latestRevision, IList<ILocalGitBranch> branches, Dictionary<ILocalGitBranch, MdaVersion> latestVersions)
        {
            LatestCommit = latestCommit;
            LatestRevision = latestRevision;
            Branches = branches;
            LatestVersions = latestVersions;
        }

        public ICommitInfo LatestCommit { get; }
        public IList<ILocalGitBranch> Branches { get; }
        public Dictionary<ILocalGitBranch, MdaVersion> LatestVersions { get; }
        public Revision LatestRevision { get; }
    }
}
