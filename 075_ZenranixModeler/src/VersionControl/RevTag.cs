/*
 * Links a parsed MdaVersion to the branch and commit it marks, as an immutable triple built from
 * the constructor arguments.
 */
using Zenranix.Modeler.VersionControl.Branches;

namespace Zenranix.Modeler.VersionControl
{
    public class RevTag
    {
        public RevTag(MdaVersion version, IRevLine branch, ICommitInfo commit)
        {
            Version = version;
            Branch = branch;
            Commit = commit;
        }

        public MdaVersion Version { get; }
        public IRevLine Branch { get; }
        public ICommitInfo Commit { get; }
    }
}
