/*
 * Waits for a task given by id, checking at a set interval until a timeout threshold. It returns a
 * JSON request result or fills an error response.
 */
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.RepositoryService;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Collaboration
{
    public interface ICollaborationTaskPerformer
    {
        IRequestResult<JToken> WaitForTaskCompletion(long taskId, int intervalInMilliseconds, int timeoutThreshold, out ErrorResponse errorResponse);
    }
}
