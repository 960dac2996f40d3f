using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl
{
    /// <summary>
    /// Represents an operation that must be performed before committing
    /// The op can get the progress modal but cannot be canceled and the eventual error message should be strictly localized
    /// Implementations of this interface will automatically be registered and found with RegisterAll
    /// </summary>
    [RegisterAll]
    public interface IPreCommitPreparer
    {
        string ActionName { get; }
        /// <summary>
        /// Runs against the project before committing. A failed Result must carry a strictly
        /// localized message, because the step cannot be cancelled.
        /// </summary>
        Result Prepare(IProject project);
    }
}
