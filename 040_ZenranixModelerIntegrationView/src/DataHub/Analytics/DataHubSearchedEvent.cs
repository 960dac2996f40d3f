/*
 * Records the outcome of a Data Hub catalog search as an analytics event with string key-value
 * pairs. The constructor converts the status, timings and optional error into readonly fields.
 * ToDictionary only formats those fields, so an event's contents are fixed once it is created.
 */
using Zenranix.Modeler.Analytics.Events;
using Zenranix.Modeler.DataHub.Catalog;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration.View.DataHub.Analytics
{
    /// <summary>
    /// Outcome of a search. ToDictionary turns the value into the "result" entry through
    /// EnumUtil.GetCaption.
    /// </summary>
    public enum DataHubSearchResultStatus
    {
        [Description("empty")]
        NoResultsFound,

        [Description("non_empty")]
        Success,

        [Description("failure")]
        Failure
    }

    public class DataHubSearchedEvent : IAnalyticsEvent
    {
        private readonly DataHubSearchResultStatus dataHubSearchResultStatus;
        private readonly CatalogResponseDurations responseDurations;
        private readonly long fullServiceRequestDuration;
        private readonly string errorMessage;
        private readonly string errorHttpStatusCode;

        public DataHubSearchedEvent(DataHubSearchResultStatus dataHubSearchResultStatus,
                                    CatalogResponseDurations responseDurations,
                                    long fullServiceRequestDuration,
                                    HttpStatusCode? errorHttpStatusCode = null,
                                    string errorMessage = "")
        {
            this.dataHubSearchResultStatus = dataHubSearchResultStatus;
            this.responseDurations         = responseDurations;
            this.fullServiceRequestDuration = fullServiceRequestDuration;
            this.errorMessage = errorMessage;
            // A status code is stored as its numeric text, so HttpStatusCode.NotFound becomes
            // "404". Without a code the field is an empty string rather than null.
            this.errorHttpStatusCode = errorHttpStatusCode.HasValue ? ((int)errorHttpStatusCode.Value).ToString() : "";
        }
        
        
        public string EventType => "DATA_HUB_SEARCHED";

        /// <summary>
        /// All six keys are emitted on every call. When no error is passed, "reason" and
        /// "error_types" hold empty strings by default instead of being left out.
        /// </summary>
        public Dictionary<string, string> ToDictionary() => new Dictionary<string, string>()
        {
            { "result", Utility.EnumUtil.GetCaption(dataHubSearchResultStatus)},
            { "catalog_api_response_duration", this.responseDurations.CatalogApiResponseDuration.ToString()},
            { "images_download_response_duration", this.responseDurations.ImagesDownloadResponseDuration.ToString()},
            { "duration", this.fullServiceRequestDuration.ToString()},
            { "reason", this.errorMessage},
            { "error_types", this.errorHttpStatusCode}
        };
    }
}
