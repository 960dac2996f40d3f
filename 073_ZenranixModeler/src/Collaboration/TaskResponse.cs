/*
 * Reply shape carrying only the id of a server task.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Collaboration
{
    internal class TaskResponse
    {
        [PublicAPI]
        public long TaskId { get; [UsedImplicitly] set; }
    }
}
