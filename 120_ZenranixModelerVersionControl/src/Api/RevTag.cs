using Zenranix.Modeler.VersionControl.Api.Branches;

namespace Zenranix.Modeler.VersionControl.Api
{
    public class RevTag
    {
        public MdaVersion Version { get; }

        /// <summary>
        /// Source branch where this tag was created from
        /// </summary>
        public ILocalGitBranch Branch { get; }

        /// <summary>
        /// Commit associated with this tag
        /// </summary>
        public ICommitInfo Commit { get; }

        /// <summary>
        /// Bundles the version, the source branch and the commit as given, with no checks.
        /// </summary>
        public RevTag( MdaVersion version, ILocalGitBranch branch, ICommitInfo commit )
        {
            Version = version;
            Branch = branch;
            Commit = commit;
        }

        /// <summary>
        /// A Subversion tag, made from a branch line (the Subversion connector and tags operation).
        /// </summary>
        public RevTag( MdaVersion version, Zenranix.Modeler.VersionControl.Branches.IRevLine line, ICommitInfo commit )
        {
            Version = version;
            Line = line;
            Commit = commit;
        }

        /// <summary>
        /// Source branch line of a Subversion tag
        /// </summary>
        public Zenranix.Modeler.VersionControl.Branches.IRevLine Line { get; }
    }
}
