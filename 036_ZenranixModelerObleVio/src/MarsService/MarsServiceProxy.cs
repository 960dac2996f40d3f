/*
 * Forwards prediction and health-check requests to a remote service client that is created once,
 * on first use, from the configured endpoint. Predict attaches an access token to each request;
 * HealthCheck sends none.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Zenranix.Modeler.ObleVio.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MarsService
{
    [Service]
    public class MarsServiceProxy : IMarsServiceProxy
    {
        private readonly IAccessTokenProvider accessTokenProvider;
        /// <summary>
        /// The client is built on the first access to Value, so the endpoint setting is read then
        /// rather than in the constructor, and concurrent first calls share a single instance.
        /// </summary>
        private readonly Lazy<IMarsService> serviceFactory;

        public MarsServiceProxy(IMarsServiceFactory serviceFactory, IMarsSettingsProvider marsSettingsProvider, IAccessTokenProvider accessTokenProvider)
        {
            this.accessTokenProvider = accessTokenProvider;

            this.serviceFactory = new Lazy<IMarsService>(() => serviceFactory.Create(marsSettingsProvider.EndPoint));
        }

        public async Task<Dictionary<IMxFlow, IEnumerable<MarsSuggestionItem>>> Predict(
            ISuggestionContext context,
            IEnumerable<IMxObject> objects,
            IEnumerable<IMxFlow> flows,
            IReadOnlyList<IMxFlow> suggestionPoints,
            CancellationToken cancellationToken)
        {
            // A token is requested again on every prediction call rather than kept in a field.
            var accessToken = accessTokenProvider.GetAccessToken().ValueOrDefault().ToUnsecuredString();

            return await serviceFactory.Value.Predict(accessToken, context, objects, flows, suggestionPoints, cancellationToken);
        }

        /// <summary>
        /// Unlike Predict, this call passes no access token to the service.
        /// </summary>
        public async Task<bool> HealthCheck(CancellationToken cancellationToken)
        {
            return await serviceFactory.Value.HealthCheck(cancellationToken);
        }
    }
}
