/*
 * Polls a server task by id at an interval within a timeout, returning error details through an
 * out parameter.
 */
using Zenranix.Modeler.Collaboration.Results;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Collaboration
{
    public interface ICollaborationTaskPerformer
    {
        IRequestResult<JToken> WaitForTaskCompletion(long taskId, int intervalInMilliseconds, int timeoutThreshold, out ErrorResponse errorResponse);
    }
}
