/*
 * Records the deletion of a microflow object by its id and the type of its containing document.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowObjectDeletedApplicationEvent : IApplicationEvent
    {
        public MicroflowObjectDeletedApplicationEvent(string id, string documentType)
        {
            Id = id;
            DocumentType = documentType;
        }

        public string ApplicationEventType => "MICROFLOW_OBJECT_DELETED";
        public string Id { get; }

        public string DocumentType { get; }

        public Dictionary<string, string> ToDictionary()
        {
            // The id is keyed ID here, not objectId as in the created events.
            return new Dictionary<string, string> { { "ID", Id }, { "documentType", DocumentType } };
        }
    }
}
