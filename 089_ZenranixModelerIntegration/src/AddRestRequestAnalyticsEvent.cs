/*
 * Describes the addition of a consumed REST request as an analytics event, carrying the document's
 * id and how and from where the request was added. Callers read EventType as the event key and
 * ToDictionary for the payload.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Analytics.Events;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
    public class AddRestRequestAnalyticsEvent : IAnalyticsEvent
    {
        /// <summary>
        /// The same fixed display name goes into every payload produced by this class, whatever the
        /// mode or source.
        /// </summary>
        private const string NAME = "Consumed REST service";

        private readonly Guid documentId;
        private readonly AddRestRequestMode mode;
        private readonly AddRestRequestSource source;

        public AddRestRequestAnalyticsEvent(Guid documentId, AddRestRequestMode mode, AddRestRequestSource source)
        {
            this.documentId = documentId;
            this.mode = mode;
            this.source = source;
        }

        public string EventType => "ADD_REST_REQUEST";

        /// <summary>
        /// Builds a new dictionary on each call. The Guid is written in its default hyphenated
        /// form, and the two enum values are turned into text by EnumUtil.GetCaption.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["name"] = NAME,
                ["document_id"] = documentId.ToString(),
                ["mode"] = EnumUtil.GetCaption(mode),
                ["source"] = EnumUtil.GetCaption(source)
            };
        }

        /// <summary>
        /// Tells whether the request was entered by hand or taken from an OpenAPI description. Each
        /// member carries a lowercase Description label.
        /// </summary>
        public enum AddRestRequestMode
        {
            [Description("manual")]
            Manual,
            [Description("open_api")]
            OpenApi
        }

        /// <summary>
        /// Tells where the request definition came from: typed in, fetched by URL, or loaded from a
        /// file.
        /// </summary>
        public enum AddRestRequestSource
        {
            [Description("manual")]
            Manual,
            [Description("url")]
            Url,
            [Description("file")]
            File
        }
    }
}
