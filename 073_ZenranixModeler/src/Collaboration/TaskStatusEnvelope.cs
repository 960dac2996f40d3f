/*
 * Task status reply: the status plus a JSON result left unparsed for the caller to read.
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
