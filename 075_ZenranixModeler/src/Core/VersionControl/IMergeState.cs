using System.Collections.Generic;
using Zenranix.Modeler.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.VersionControl
{
    /// <summary>
    /// Direction of a merge, which decides where changes are taken from and applied to.
    /// </summary>
    public enum MergeType
    {
        /// <summary>
        /// Normal merge from Team Server to local repository (merge in 'trunk')
        /// </summary>
        Normal,
        /// <summary>
        /// Reversed merge from the remote project to the local repository (merge in Branch or Workcopy)
        /// </summary>
        Reversed,
    }

    /// <summary>
    /// Adds merge-specific data to the conflict-check state, including a slot for any error the
    /// merge process reports.
    /// </summary>
    public interface IMergeState : ICheckConflictState
    {
        MergeType MergeType { get; }
        IRemoteRepository Repository { get; }
        List<IRevLine> Branches { get; }
        IRevLine Branch { get; }
        /// <summary>
        /// Empty while no error has been recorded.
        /// </summary>
        Option<VersionControlErrorContainer> ProcessError { get; set; }
    }
}
