/*
 * Records the creation of a microflow object with its id, its model type and the type of the
 * document holding it.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.Events;

namespace Zenranix.Modeler.Microflows.Analytics
{
    public class MicroflowObjectCreatedApplicationEvent : IApplicationEvent
    {
        public MicroflowObjectCreatedApplicationEvent(string id, string microflowObjectType, string documentType)
        {
            Id = id;
            MicroflowObjectType = microflowObjectType;
            DocumentType = documentType;
        }

        /// <summary>
        /// Both the event type and ToDictionary are virtual so subclasses can extend the payload;
        /// the action activity subclass overrides only the payload.
        /// </summary>
        public virtual string ApplicationEventType => "MICROFLOW_OBJECT_CREATED";

        public string Id { get; }

        public string MicroflowObjectType { get; }

        public string DocumentType { get; }

        public virtual Dictionary<string, string> ToDictionary()
        {
            return new Dictionary<string, string>
            {
                { "objectType", MicroflowObjectType },
                { "objectId", Id },
                { "documentType", DocumentType }
            };
        }
    }
}
