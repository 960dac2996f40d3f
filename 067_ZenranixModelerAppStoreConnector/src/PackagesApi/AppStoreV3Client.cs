/*
 * Talks to the third version of the marketplace package API: it lists template categories and, for
 * one category, collects its templates across as many pages as needed. Each template request
 * filters by the category's filters and by a fixed range of supported versions. Requests carry a
 * bearer token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Network;
using Zenranix.Modeler.Utility.Network.Rest;
using Zenranix.Modeler.Utility.Rest;

namespace Zenranix.Modeler.AppStoreConnector.PackagesApi
{
    public class AppStoreV3Client : RestClientBase, IAppStoreV3Client
    {
        /// <summary>
        /// Sent as studioproVersionFrom and studioproVersionTo on every template request, bounding
        /// which versions are returned.
        /// </summary>
        private readonly string earliestSupportedVersion;
        private readonly string latestSupportedVersion;
        private readonly SecureString accessToken;

        public AppStoreV3Client(
            string endpoint,
            string userAgent,
            string earliestSupportedVersion,
            string latestSupportedVersion,
            SecureString accessToken,
            ProxySettings proxySettings,
            IProxyAwareHttpClientFactory proxyAwareHttpClientFactory)
            : base("Marketplace", endpoint, userAgent, proxySettings, proxyAwareHttpClientFactory)
        {
            this.accessToken = accessToken;
            this.earliestSupportedVersion = earliestSupportedVersion;
            this.latestSupportedVersion = latestSupportedVersion;
        }

        /// <summary>
        /// Adds an Authorization header with the bearer token to the base headers.
        /// </summary>
        protected override IList<(string, string)> GetHeaders()
        {
            var headers = base.GetHeaders();
            headers.Add(("Authorization", "Bearer " + this.accessToken.ToUnsecuredString()));
            return headers;
        }

        public Task<Result<List<CategoryDto>>> GetCategoriesAsync(CancellationToken token)
        {
            var uri = CreateEndpointUri("new-app-filters");
            return RequestAsync<List<CategoryDto>>(uri);
        }

        /// <summary>
        /// Pages through results 100 at a time; with 250 templates it asks at offsets 0, 100 and
        /// 200, and stops when the last page returns 50.
        /// </summary>
        public async Task<Result<List<PackageVersionV3Dto>>> GetAppTemplatesAsync(CategoryDto category, CancellationToken token)
        {
            var offset = 0;
            const int limit = 100;
            var templates = new List<PackageVersionV3Dto>();
            while (true)
            {
                // Each filter becomes "name=value", and the pairs are joined with "&" to open the
                // query.
                var filters = string.Join("&", category.Filters.Select(f => f.FilterName + "=" + f.Value));
                var uri = CreateEndpointUri("versions",
                    $"{filters}&studioproVersionFrom={earliestSupportedVersion}&studioproVersionTo={latestSupportedVersion}&limit={limit}&offset={offset}");
                var result = await RequestAsync<List<PackageVersionV3Dto>>(uri).ConfigureAwait(false);
                // Cancellation is checked only after a page has arrived, and it is returned as a
                // failed result, not thrown.
                if (token.IsCancellationRequested)
                {
                    return Result.Failure<List<PackageVersionV3Dto>>(new OperationCanceledException());
                }

                // A failed page returns that failure at once, and the pages already gathered are
                // dropped.
                if (result.Failed)
                {
                    return result;
                }

                templates.AddRange(result.Value);
                // A short page ends the loop; if the total is an exact multiple of 100, one more
                // request returns an empty page.
                if (result.Value.Count < limit)
                {
                    break;
                }

                offset += limit;
            }

            return templates;
        }
    }
}
