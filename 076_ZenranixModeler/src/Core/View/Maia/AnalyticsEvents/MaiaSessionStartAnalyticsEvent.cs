/*
 * Describes the start of a session as an analytics event whose type string is fixed. The
 * constructor captures four values, and ToDictionary turns them into string key/value pairs.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Core.View.Maia.AnalyticsEvents
{
    public class MaiaSessionStartAnalyticsEvent : IAnalyticsEvent
    {
        private readonly Guid sessionId;
        private readonly string documentType;
        private readonly MaiaSessionStartOrigin origin;
        private readonly MaiaSessionStartType type;

        public MaiaSessionStartAnalyticsEvent(Guid sessionId, string documentType, MaiaSessionStartOrigin origin, MaiaSessionStartType type)
        {
            this.sessionId = sessionId;
            this.documentType = documentType;
            this.origin = origin;
            this.type = type;
        }

        public string EventType => "MAIA_SESSION_START";

        /// <summary>
        /// The Guid uses its default ToString format, which is 32 hex digits in hyphenated groups.
        /// documentType is passed through unchanged, so it may be null. Both enums are rendered
        /// through GetCaption rather than their member names.
        /// </summary>
        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["id"] = this.sessionId.ToString(),
                ["document_type"] = this.documentType,
                ["origin"] = this.origin.GetCaption(),
                ["type"] = this.type.GetCaption()
            };
        }
    }
}
