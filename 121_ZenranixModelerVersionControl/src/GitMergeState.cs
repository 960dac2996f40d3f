using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Branches;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Revision starts as None. Branches starts empty, and its list instance is never replaced.
    /// </summary>
    public class GitMergeState : RevCheckConflictState, IMergeState
    {
        public Option<Api.Revision> Revision { get; set; } = Option.None;

        public GitMergeState(IProject project, MergeType mergeType, IRemoteRepository repository) : base(project)
        {
            Repository = repository;
            MergeType = mergeType;
            Branches = new List<ILocalGitBranch>();
        }

        public List<ILocalGitBranch> Branches { get; }

        public ILocalGitBranch Branch { get; set; }

        public MergeType MergeType { get; }

        public IRemoteRepository Repository { get; }

        public bool MergeEntireBranch { get; set; }

        /// <remarks>
        /// UI type dependency that needs to be defined here to properly pass it up into the interface.
        /// Not great, but ErrorContainer does not depend on UI stuff (e.g. FormRouter) directly,
        /// so for now this is the best we can do that obeys the letter of the law without making things more complicated.
        /// </remarks>
        Option<VersionControlErrorContainer> IMergeState.ProcessError
        {
            // The explicit interface member forwards to the base property, so both views read and
            // write the same value.
            get => base.ProcessError;
            set => base.ProcessError = value;
        }
    }
}
