// Stand-in for Amazon.Pinpoint.AmazonPinpointClient and Amazon.Pinpoint.ChannelType of the
// AWSSDK.Pinpoint package (not served). The client sends no events anywhere: PutEventsAsync
// answers at once with an empty response (no results), as the analytics service can't be reached.
using System;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Pinpoint.Model;
using Amazon.Runtime;

namespace Amazon.Pinpoint
{
    public class AmazonPinpointClient : IDisposable
    {
        public AmazonPinpointClient(AWSCredentials credentials, RegionEndpoint region)
        {
        }

        public Task<PutEventsResponse> PutEventsAsync(PutEventsRequest request, CancellationToken cancellationToken = default)
        {
            return Task.FromResult(new PutEventsResponse());
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The channel of an endpoint (only the one its callers use).
    /// </summary>
    public sealed class ChannelType
    {
        public static readonly ChannelType CUSTOM = new ChannelType("CUSTOM");

        private ChannelType(string value)
        {
            Value = value;
        }

        public string Value { get; }

        public override string ToString() => Value;
    }
}
