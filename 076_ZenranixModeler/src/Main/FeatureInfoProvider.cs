/*
 * Keeps an in-memory table of feature information keyed by feature id. The table is filled from
 * the local feature cache during construction and refilled from the DM service each time a user
 * signs in. A successful refresh replaces the whole table and writes the fetched list back to the
 * cache, so the next start-up begins from the most recently fetched features. A DMServiceException
 * during the refresh is logged and leaves the previous table in place.
 */
using Zenranix.Modeler.DMServiceConnector;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using System;
using System.Collections.Generic;
using LogLevel = Zenranix.Modeler.Utility.Logging.LogLevel;
using Zenranix.Common;

namespace Zenranix.Modeler.Main
{
    [Service]
    class FeatureInfoProvider : IFeatureInfoProvider
    {
        private readonly IDMService dmService;
        private readonly IFeatureCache featureCache;
        /// <summary>
        /// Feature id to wrapped feature; GetFeatureInfo reads only from this table and never calls
        /// the service.
        /// </summary>
        private readonly Dictionary<string, IFeatureInfo> featuresByFeatureId;

        public FeatureInfoProvider([NotNull] ISignInManager signInManager, [NotNull] IDMService dmService, [NotNull] IFeatureCache featureCache)
        {
            if (signInManager == null) throw new ArgumentNullException("signInManager");
            if (dmService == null) throw new ArgumentNullException("dmService");
            if (featureCache == null) throw new ArgumentNullException("featureCache");
            this.dmService = dmService;
            this.featureCache = featureCache;
            featuresByFeatureId = new Dictionary<string, IFeatureInfo>();

            // Subscribing before the cache is loaded means that features fetched at a later
            // sign-in replace whatever the cache supplied.
            signInManager.UserSignedIn += SignInManagerOnUserSignedIn;

            InitializeFromCache();
        }

        private void InitializeFromCache()
        {
            var features = this.featureCache.Load();
            PopulateFeaturesDictionary(features);
        }

        private void SignInManagerOnUserSignedIn()
        {
            try
            {
                var features = dmService.GetFeatures();
                // The table is updated before the cache is written, so the features are already in
                // memory when Save runs.
                PopulateFeaturesDictionary(features);
                featureCache.Save(features);
            }
            catch (DMServiceException exception)
            {
                logger.ErrorException("Unable to retrieve features from DM service.", exception);
            }
        }

        private void PopulateFeaturesDictionary(IList<Feature> features)
        {
            // Clearing first makes each load a full replacement rather than a merge; a FeatureId
            // repeated within one list makes Dictionary.Add throw.
            featuresByFeatureId.Clear();
            foreach (var feature in features)
            {
                featuresByFeatureId.Add(feature.FeatureId, new FeatureInfo(feature));
            }
        }

        public IFeatureInfo GetFeatureInfo(string featureID)
        {
            return featuresByFeatureId.GetOrDefault(featureID);
        }

        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    }
}
