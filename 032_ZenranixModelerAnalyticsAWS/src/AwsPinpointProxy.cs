/*
 * Sends one batch of analytics events to Amazon Pinpoint, signed with anonymous credentials from a
 * Cognito identity pool. Each call builds its own region, credentials and client. The factory
 * turns the batch into a request body, and the client is disposed once the send completes. The
 * call returns the raw response.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Amazon;
using Amazon.CognitoIdentity;
using Amazon.Pinpoint;
using Amazon.Pinpoint.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.AWS
{
    public interface IAwsPinpointProxy
    {
        Task<PutEventsResponse> SendEvents(IList<AnalyticsEvent> events);
    }

    [Service]
    public class AwsPinpointProxy : IAwsPinpointProxy
    {
        /// <summary>
        /// This is an AWS region system name that RegionEndpoint.GetBySystemName resolves. The
        /// credentials and the client must use the same region.
        /// </summary>
        const string REGION = "eu-west-1";
        const string APP_ID = "<pinpoint-app-id>";
        const string IDENTITY_POOL_ID = "<cognito-identity-pool-id>";
        readonly IPinpointRequestFactory pinpointRequestFactory;

        public AwsPinpointProxy(IPinpointRequestFactory pinpointRequestFactory) {
            this.pinpointRequestFactory = pinpointRequestFactory;
        }

        public async Task<PutEventsResponse> SendEvents(IList<AnalyticsEvent> events)
        {
            var region = RegionEndpoint.GetBySystemName(REGION);
            var amazonCognitoCredentials = new CognitoAWSCredentials(IDENTITY_POOL_ID, region);
            // The await sits inside the using block, so the client stays alive until
            // PutEventsAsync has completed and is disposed afterwards. Returning the task without
            // awaiting it would dispose the client mid-request.
            using (var client = new AmazonPinpointClient(amazonCognitoCredentials, region))
            {
                var eventsRequest = pinpointRequestFactory.FromBatch(events);
                var request = new PutEventsRequest
                {
                    ApplicationId = APP_ID,
                    EventsRequest = eventsRequest
                };
                return await client.PutEventsAsync(request);
            }
        }
    }
}
