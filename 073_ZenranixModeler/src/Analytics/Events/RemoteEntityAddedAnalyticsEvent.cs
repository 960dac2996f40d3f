/*
 * Entity-added payload for an entity taken from a remote service document. It extends the base
 * fields with two durations and the service document's environment, name, version, app ID and ID.
 * It also adds the document ID of the location constant.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Analytics.Events
{
    public class RemoteEntityAddedAnalyticsEvent : EntityAddedAnalyticsEvent
    {
        private readonly long duration;
        private readonly long catalogApiResponseDuration;
        private readonly IConstant locationConstant;
        private readonly RemoteEntitySourceDocument sourceDocument;

        public RemoteEntityAddedAnalyticsEvent(EntityAddedOrigin origin, EntityAddedMode mode, long duration, long catalogApiResponseDuration, [NotNull] RemoteEntitySourceDocument sourceDocument, [NotNull] IEntity entity, IConstant locationConstant) : base(origin, mode, entity)
        {
            this.duration = duration;
            this.catalogApiResponseDuration = catalogApiResponseDuration;
            // The source document is required, just like the entity; locationConstant may be null.
            this.sourceDocument = sourceDocument ?? throw new ArgumentNullException(nameof(sourceDocument));
            this.locationConstant = locationConstant;
        }

        public override Dictionary<string, string> ToDictionary()
        {
            // The base keys are kept and these are written with the indexer, so any base key with
            // the same name is overwritten rather than throwing.
            var baseDictionary = base.ToDictionary();
            baseDictionary["duration"] = duration.ToString();
            baseDictionary["catalog_api_response_duration"] = catalogApiResponseDuration.ToString();
            baseDictionary["environment"] = sourceDocument.EnvironmentType.ToString();
            baseDictionary["service_name"] = sourceDocument.ServiceName;
            baseDictionary["service_version"] = sourceDocument.Version;
            baseDictionary["service_app_id"] = sourceDocument.ApplicationId;
            baseDictionary["service_doc_id"] = sourceDocument.ID.ToString();
            // Null when locationConstant is missing or isn't a storage object, leaving the key
            // present with a null value.
            baseDictionary["location_constant_doc_id"] = (locationConstant as IStorageObject)?.ID.ToString();
            return baseDictionary;
        }
    }
}
