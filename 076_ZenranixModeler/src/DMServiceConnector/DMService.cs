/*
 * Retrieves the feature list from a REST service whose base URL comes from app settings, keyed by
 * "DMService" plus the current environment. GetFeatures builds a new client on each call,
 * registers a JSON deserializer for two content types, requests /v1/features/ and returns the
 * Features list, or throws DMServiceException on failure.
 */
using System;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Utility;
using RestSharp;
using System.Net;
using System.Collections.Generic;
using RestSharp.Deserializers;
using System.Configuration;
using Zenranix.Common;

namespace Zenranix.Modeler.DMServiceConnector
{
    [Service]
    internal class DMService : IDMService
    {
        private readonly IEnvironmentProvider environmentProvider;
        private readonly IModelerVersionProvider modelerVersionProvider;

        public DMService([NotNull] IEnvironmentProvider environmentProvider, [NotNull] IModelerVersionProvider modelerVersionProvider)
        {
            if (environmentProvider == null)
                throw new ArgumentNullException("environmentProvider");
            if (modelerVersionProvider == null)
                throw new ArgumentNullException("modelerVersionProvider");

            this.environmentProvider = environmentProvider;
            this.modelerVersionProvider = modelerVersionProvider;
        }
        
        public IList<Feature> GetFeatures()
        {
            // The key is "DMService" followed by the environment value's name, e.g.
            // "DMServicePRODUCTION".
            var client = new RestClient(ConfigurationManager.AppSettings["DMService" + environmentProvider.DtapEnvironment])
            {
                UserAgent = modelerVersionProvider.GetModelerUserAgent()
            };
            // Default handlers are removed, so only the two JSON content types below are
            // deserialized.
            client.ClearHandlers();
            client.AddHandler("application/json", new JsonDeserializer());
            client.AddHandler("text/json", new JsonDeserializer());
            var response = client.Get<FeaturesRoot>(new RestRequest("/v1/features/"));

            // A transport error or any status other than 200 throws; the inner exception is null
            // when only the status was wrong.
            if (response.ErrorException != null ||
                response.StatusCode != HttpStatusCode.OK)
                throw new DMServiceException("An error occurred while retrieving the list of features.", response.ErrorException);

            return response.Data.Features;
        }
    }

    public class DMServiceException : Exception
    {
        public DMServiceException(string message)
            : base(message)
        { }

        public DMServiceException(string message, Exception inner)
            : base(message, inner)
        { }
    }

    public class Feature
    {
        public string FeatureId { get; set; }
        public string LifeCycle { get; set; }
        public string EndOfLifeMessage { get; set; }
    }

    /// <summary>
    /// Matches the response body's top-level object holding the Features array.
    /// </summary>
    class FeaturesRoot
    {
        public List<Feature> Features { get; set; }
    }
}
