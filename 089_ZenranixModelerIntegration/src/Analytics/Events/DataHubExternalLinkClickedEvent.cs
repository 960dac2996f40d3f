/*
 * Records an analytics event for a click on an external link in the data hub feature, and extends
 * the base external-link event with the service's name, version and application id. The
 * constructor passes the subject's caption, the fixed feature name and the URI to the base class,
 * and ToDictionary adds the three service fields.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Integration.Analytics.Events
{
    public class DataHubExternalLinkClickedEvent : ExternalLinkClickedEvent
    {
        public const string EXTERNAL_LINK_FEATURE = "data_hub";

        private readonly string serviceName;
        private readonly string serviceVersion;
        private readonly string applicationId;

        public DataHubExternalLinkClickedEvent(DataHubExternalLinkSubject subject, [NotNull] System.Uri uri, string serviceName,
            string serviceVersion, string applicationId) : base(
            EnumUtil.GetCaption(subject), EXTERNAL_LINK_FEATURE, uri)
        {
            this.serviceName = serviceName;
            this.serviceVersion = serviceVersion;
            this.applicationId = applicationId;
        }

        /// <summary>
        /// The base dictionary is built first and the service fields are then set through the
        /// indexer, so a base entry with the same key would be overwritten rather than raise an
        /// error.
        /// </summary>
        public override Dictionary<string, string> ToDictionary()
        {
            var result = base.ToDictionary();
            result["service_name"] = this.serviceName;
            result["service_version"] = this.serviceVersion;
            result["service_app_id"] = this.applicationId;

            return result;
        }
    }
}
