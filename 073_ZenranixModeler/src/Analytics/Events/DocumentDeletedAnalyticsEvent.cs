/*
 * Payload for a deleted document that copies its ID, type name and module ID into fields at
 * construction. As a result, ToDictionary never reads the document object later.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Analytics.Events
{
    public class DocumentDeletedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly Guid documentId;
        private readonly string documentType;
        private readonly Guid moduleId;

        public string EventType => "DOCUMENT_DELETED";

        /// <summary>
        /// Builds the event for a module's domain model, with the type name fixed as "DomainModel"
        /// instead of read from a document type.
        /// </summary>
        public static DocumentDeletedAnalyticsEvent ForDomainModelOfModule(IModule module)
        {
            return new DocumentDeletedAnalyticsEvent(module.DomainModel.ID, module.ID, "DomainModel");
        }

        /// <summary>
        /// Parameter order is (documentId, moduleId, documentType), which differs from the field
        /// order; callers must pass the module ID second.
        /// </summary>
        private DocumentDeletedAnalyticsEvent(Guid documentId, Guid moduleId, string documentType)
        {
            this.documentId = documentId;
            this.moduleId = moduleId;
            this.documentType = documentType;
        }

        public DocumentDeletedAnalyticsEvent(INamedDocument doc)
        {
            documentId = doc.ID;
            documentType = doc.DocumentType.Type.Name;
            moduleId = doc.GetModule().ID;
        }

        public Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                ["document_id"] = documentId.ToString(),
                ["document_type"] = documentType,
                ["module_id"] = moduleId.ToString()
            };
        }
    }
}
