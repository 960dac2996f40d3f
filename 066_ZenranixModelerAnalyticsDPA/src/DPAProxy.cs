/*
 * Sends a batch of analytics events to DPA. The request factory turns the events into a list of
 * field dictionaries, which is serialized to indented JSON. The client then posts that JSON to a
 * fixed table in a database chosen once, at construction, from the environment.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    public class DPAProxy: IDPAProxy
    {
        private const string TEST_DATABASE_NAME = "test_com_zenranix_data_studio_pro_analytics";
        private const string PROD_DATABASE_NAME = "com_zenranix_data_studio_pro_analytics";
        private const string TABLE_NAME = "com_zenranix_data_studio_pro_analytics";
        private readonly IDPAClient client;
        private readonly IDPARequestFactory requestFactory;
        private readonly string database;
        
        public DPAProxy([NotNull]IDPAClient _client, [NotNull] IDPARequestFactory _requestFactory, [NotNull] IEnvironmentProvider environmentProvider)
        {
            this.client = _client;
            this.requestFactory = _requestFactory;
            // Only the Prod environment selects the production database; every other environment
            // value writes to the test database.
            this.database = environmentProvider.DtapEnvironment == DtapEnvironment.Prod ? PROD_DATABASE_NAME : TEST_DATABASE_NAME;
        }

        public async Task<string> SendEvents(IList<HighVolumeAnalyticsEvent> events)
        {
            var requestBody = requestFactory.FromBatch(events);
            var jsonBody = JsonConvert.SerializeObject(requestBody, Newtonsoft.Json.Formatting.Indented);
            // The client's string result is passed back unchanged; nothing here inspects it.
            return await client.SendAnalytics(database, TABLE_NAME, jsonBody);
        }
    }
}
