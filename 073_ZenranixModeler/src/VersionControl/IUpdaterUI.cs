/*
 * Contract for updating a project from version control, either interactively or silently with
 * progress reporting and a result.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.VersionControl
{
    public interface IUpdaterUI
    {
        void Update(IProject project, RevOperationSource source = RevOperationSource.System);
        Result SilentUpdate(IProject project, IProgressInfo info);
    }
}
