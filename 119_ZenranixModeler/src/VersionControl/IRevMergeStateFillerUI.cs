using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// The state is filled through the argument; only a bool is returned.
    /// </summary>
    public interface IRevMergeStateFillerUI
    {
        /// <summary>
        /// Asks the user for conflict resolution
        /// </summary>
        bool FillData(IMergeState state);
    }
}
