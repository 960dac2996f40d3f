// Stand-in for the Amazon.Pinpoint.Model request and response classes of the AWSSDK.Pinpoint
// package (not served) that the event sender fills in: plain data holders.
using System.Collections.Generic;
using Amazon.Runtime;

namespace Amazon.Pinpoint.Model
{
    public class PutEventsRequest
    {
        public string ApplicationId { get; set; }

        public EventsRequest EventsRequest { get; set; }
    }

    public class PutEventsResponse : AmazonWebServiceResponse
    {
        /// <summary>
        /// EventsResponse starts as an empty object in this stub, whereas the AWS SDK leaves it
        /// null until a response is read.
        /// </summary>
        public EventsResponse EventsResponse { get; set; } = new EventsResponse();
    }

    public class EventsResponse
    {
        public Dictionary<string, ItemResponse> Results { get; set; } = new Dictionary<string, ItemResponse>();
    }

    public class ItemResponse
    {
    }

    public class EventsRequest
    {
        public Dictionary<string, EventsBatch> BatchItem { get; set; } = new Dictionary<string, EventsBatch>();
    }

    public class EventsBatch
    {
        public PublicEndpoint Endpoint { get; set; }

        public Dictionary<string, Event> Events { get; set; } = new Dictionary<string, Event>();
    }

    public class PublicEndpoint
    {
        public string Address { get; set; }

        public ChannelType ChannelType { get; set; }
    }

    public class Event
    {
        public string AppTitle { get; set; }

        public string AppVersionCode { get; set; }

        public Dictionary<string, string> Attributes { get; set; } = new Dictionary<string, string>();

        public string EventType { get; set; }

        public Session Session { get; set; }

        public string Timestamp { get; set; }
    }

    public class Session
    {
        public string Id { get; set; }

        public string StartTimestamp { get; set; }
    }
}
