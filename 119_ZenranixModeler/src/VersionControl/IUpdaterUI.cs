/*
 * Starts an update for a project from the user interface, or runs a silent update with progress
 * that returns a Result.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    public interface IUpdaterUI
    {
        /// <summary>
        /// The operation source defaults to Unknown.
        /// </summary>
        void Update(IProject project, RevOperationSource source = RevOperationSource.Unknown);
        Result SilentUpdate(IProject project, IProgressInfo info);
    }
}
