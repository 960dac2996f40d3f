/*
 * Holds a response's task identifier in a private field behind a settable property.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Collaboration
{
    internal class TaskResponse
    {
        private long m_taskId;

        [PublicAPI]
        public long TaskId
        {
            get { return m_taskId; }
            [UsedImplicitly]
            set { m_taskId = value; }
        }
    }
}
