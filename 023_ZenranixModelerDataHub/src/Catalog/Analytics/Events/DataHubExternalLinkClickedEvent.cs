/*
 * Builds an analytics event for a clicked Data Hub external link. The subject's caption, the fixed
 * "data_hub" feature and the URI go to the base event. Service name, version and application id
 * are stored here and added to the base dictionary on serialization.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataHub.Catalog.Analytics.Events
{
	public class DataHubExternalLinkClickedEvent : ExternalLinkClickedEvent
	{
		public const string EXTERNAL_LINK_FEATURE = "data_hub";

		private readonly string serviceName;
		private readonly string serviceVersion;
		private readonly string applicationId;

		public DataHubExternalLinkClickedEvent(DataHubExternalLinkSubject subject, [NotNull] Uri uri, string serviceName, string serviceVersion, string applicationId)
			: base(subject.GetCaption(), EXTERNAL_LINK_FEATURE, uri)
		{
			this.serviceName = serviceName;
			this.serviceVersion = serviceVersion;
			this.applicationId = applicationId;
		}

		public override Dictionary<string, string> ToDictionary()
		{
			// The extra keys are set through the indexer, so they overwrite any same-named base
			// entries, and null values are stored as given.
			var dictionary = base.ToDictionary();
			dictionary["service_name"] = serviceName;
			dictionary["service_version"] = serviceVersion;
			dictionary["service_app_id"] = applicationId;
			return dictionary;
		}
	}
}
