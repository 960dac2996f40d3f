using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Runs a prepared merge for one version control system; RevMerger takes every merger and
    /// picks the one whose VersionControlSystem matches the repository of the merge state.
    /// </summary>
    [RegisterAll]
    public interface IMerger
    {
        VersionControlSystem VersionControlSystem { get; }

        /// <summary>
        /// Returns whether the merge went through.
        /// </summary>
        bool DoMerge(IMergeState state);
    }
}
