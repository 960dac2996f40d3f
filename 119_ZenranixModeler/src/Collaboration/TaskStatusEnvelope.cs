/*
 * Pairs a task status with a result kept as a raw JSON token, whose shape is not fixed here.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.Collaboration
{
    public class TaskStatusEnvelope
    {
        [PublicAPI]
        public TaskStatus Status { get; set; }

        [PublicAPI]
        public JToken Result { get; set; }
    }
}
