/*
 * Payload for an added entity. The origin and mode enums become description captions, and the
 * entity's storage GUID and a type label are added alongside them. The fields are protected and
 * ToDictionary is virtual, so subclasses start from this dictionary and add their own keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.Analytics.Events
{
    public class EntityAddedAnalyticsEvent : IAnalyticsEvent
    {
        protected readonly EntityAddedOrigin origin;
        protected readonly EntityAddedMode mode;
        protected readonly IEntity entity;

        public string EventType => "ENTITY_ADDED";

        /// <summary>
        /// The strings for origin and mode are produced by EnumUtil.GetCaption on these members,
        /// which each carry a Description.
        /// </summary>
        public enum EntityAddedOrigin
        {
            [Description("domain_model")]
            DomainModel,
            [Description("page")]
            Page
        }

        public enum EntityAddedMode
        {
            [Description("data_hub")]
            DataHub,
            [Description("association_dialog")]
            AssociationDialog,
            [Description("toolbox")]
            Toolbox,
            [Description("toolbar")]
            Toolbar,
            [Description("context_menu")]
            ContextMenu,
            [Description("clipboard")]
            Clipboard,
            [Description("data_hub_clipboard")]
            DataHubClipboard,
            [Description("rest_request")]
            RestRequest,
            [Description("rest_response_simple")]
            RestResponseSimple,
            [Description("rest_response_full")]
            RestResponseFull
        }

        public EntityAddedAnalyticsEvent(EntityAddedOrigin origin, EntityAddedMode mode, [NotNull] IEntity entity)
        {
            this.origin = origin;
            this.mode = mode;
            // A null entity is rejected here, so ToDictionary can dereference it without checks.
            this.entity = entity ?? throw new ArgumentNullException(nameof(entity));
        }

        public virtual Dictionary<string, string> ToDictionary()
        {
            // type prefers the source's AnalyticsDescription and otherwise falls back on
            // persistability, e.g. an entity without a source that isn't persistable gives
            // "non-persistable".
            var data = new Dictionary<string, string>
            {
                ["origin"] = EnumUtil.GetCaption(origin),
                ["mode"] = EnumUtil.GetCaption(mode),
                ["model_id"] = entity.DataStorageGuid.ToString(),
                ["type"] = entity.Source?.AnalyticsDescription ?? (entity.Persistable ? "persistable" : "non-persistable")
            };
            return data;
        }
    }
}
