/*
 * Payload for a newly created document. It stores the document, whether the user added it and an
 * optional source. The ID, type name, module and folder are read from the document only when
 * ToDictionary runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Analytics.Events
{
    public class DocumentCreatedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly INamedDocument document;
        private readonly bool addedByUser;
        private readonly Option<Source> source;

        public string EventType => "DOCUMENT_CREATED";

        /// <summary>
        /// Each member carries a Description string; the source value is produced by calling
        /// EnumUtil.GetCaption on the member.
        /// </summary>
        public enum Source
        {
            [Description("performance_bot")]
            BestPracticeBot,
            [Description("validation_assist")]
            ValidationAssist
        }

        public DocumentCreatedAnalyticsEvent(INamedDocument document, bool addedByUser, Option<Source> source)
        {
            this.document = document;
            this.addedByUser = addedByUser;
            this.source = source;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // With no source, the key is still present and holds whatever ValueOrDefault returns
            // for an empty option.
            return new Dictionary<string, string>
            {
                ["document_id"] = document.ID.ToString(),
                ["document_type"] = document.DocumentType.Type.Name,
                ["added_by_user"] = addedByUser.ToString(),
                ["source"] = this.source.Select(v => EnumUtil.GetCaption(v)).ValueOrDefault(),
                ["module_id"] = document.GetModule().ID.ToString(),
                ["folder_id"] = document.GetFolderBase().ID.ToString()
            };
        }
    }
}
