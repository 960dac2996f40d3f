/*
 * Entity-added payload that adds a request GUID under request_id to the base fields; the null
 * check on the entity comes from the base constructor.
 */
using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Analytics.Events
{
    public class RestConnectorEntityAddedAnalyticsEvent : EntityAddedAnalyticsEvent
    {
        private readonly Guid requestId;

        public RestConnectorEntityAddedAnalyticsEvent(EntityAddedOrigin origin, EntityAddedMode mode, [NotNull] IEntity entity, Guid requestId) : base(origin, mode, entity)
        {
            this.requestId = requestId;
        }

        public override Dictionary<string, string> ToDictionary()
        {
            var baseDictionary = base.ToDictionary();
            baseDictionary["request_id"] = requestId.ToString();
            return baseDictionary;
        }
    }
}
