/*
 * Status list read from the story statuses endpoint; SortId sets the order the connector returns
 * them in.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.ProServiceConnector.Stories
{
    internal class GetStatusesResponse
    {
        public IEnumerable<StatusResponse> Items { get; set; }

        public class StatusResponse
        {
            public string StatusId { get; set; }

            public string StatusName { get; set; }

            public int SortId { get; set; }
        }
    }
}
