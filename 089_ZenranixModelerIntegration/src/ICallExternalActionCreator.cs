/*
 * Sets up a call external action, new or existing, and reports success or failure as a Result;
 * progress reporting is optional.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Integration
{
    public interface ICallExternalActionCreator
    {
        Result Initialize(CallExternalAction callExternalAction, bool isNew, string newAction = null, [CanBeNull] IProgressInfo progressInfo = null);
    }
}
