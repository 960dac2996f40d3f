/*
 * Wraps a deleted entity as an analytics event of type ENTITY_DELETED, whose payload reports only
 * the entity's storage GUID under the key model_id.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Analytics.Events
{
    public class EntityDeletedAnalyticsEvent : IAnalyticsEvent
    {
        private readonly IEntity entity;

        public string EventType => "ENTITY_DELETED";

        public EntityDeletedAnalyticsEvent([NotNull] IEntity entity)
        {
            // Only the reference is stored, so the GUID is read when ToDictionary runs, not at
            // construction.
            this.entity = entity;
        }

        public Dictionary<string, string> ToDictionary()
        {
            // Each call builds a new single-entry dictionary.
            return new Dictionary<string, string>
            {
                ["model_id"] = entity.DataStorageGuid.ToString()
            };
        }
    }
}
