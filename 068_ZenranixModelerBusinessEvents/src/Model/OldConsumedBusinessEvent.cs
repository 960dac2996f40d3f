/*
 * Keeps one consumed business event of an OldConsumedBusinessEventService: an event name, a
 * channel id, an entity and a microflow. The class is marked Obsolete. Its C# properties carry an
 * Old prefix while the ModelClass and ModelProperty names keep the plain ones, so the mapped names
 * differ from the code names. Every property uses RetentionType.Privilege. Through IHasUsages, it
 * reports the entity and microflow references to a callback supplied by the caller.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "ConsumedBusinessEvent", SdkName = "BusinessEvents$ConsumedBusinessEvent")]
    [Obsolete]
    public class OldConsumedBusinessEvent : DocumentObject<OldConsumedBusinessEventService>, IHasUsages
    {
        #region Fields
        readonly UndoAware<string> _eventName;
        readonly UndoAware<string> _channelId;
        readonly UndoAware<EntityIdentifier> _entityId;
        readonly UndoAware<MicroflowIdentifier> _microflowId;

        public const string DEFAULT_EVENT_NAME = "";
        public const string DEFAULT_CHANNEL_ID = "";
        #endregion

        #region Construction
        public OldConsumedBusinessEvent(OldConsumedBusinessEventService container)
            : base(container)
        {
            _eventName = new UndoAware<string>(this, DEFAULT_EVENT_NAME);
            _channelId = new UndoAware<string>(this, DEFAULT_CHANNEL_ID);
            // Both identifiers start as null; the setters below then refuse null, so once assigned
            // they can't be cleared through the properties.
            _entityId = new UndoAware<EntityIdentifier>(this, null);
            _microflowId = new UndoAware<MicroflowIdentifier>(this, null);
        }
        #endregion

        #region Properties
        [ModelProperty("EventName", RetentionType.Privilege, SdkName = "eventName")]
        public string OldEventName
        {
            get { return _eventName.Value; }
            set { _eventName.Value = value; }
        }

        [ModelProperty("ChannelId", RetentionType.Privilege, SdkName = "channelId")]
        public string OldChannelId
        {
            get { return _channelId.Value; }
            set { _channelId.Value = value; }
        }

        [ModelProperty("Entity", RetentionType.Privilege, SdkName = "entity")]
        public EntityIdentifier OldEntityId
        {
            get { return _entityId.Value; }
            set
            {
                // The check runs before storing, so a null assignment throws and leaves the old
                // value untouched; OldMicroflowId follows the same rule.
                if (value == null) throw new ArgumentNullException("value");
                _entityId.Value = value;
            }
        }

        [ModelProperty("Microflow", RetentionType.Privilege, SdkName = "microflow")]
        public MicroflowIdentifier OldMicroflowId
        {
            get { return _microflowId.Value; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                _microflowId.Value = value;
            }
        }
        #endregion

        #region IHasUsages Members
        /// <summary>
        /// Calls addUsage once for the entity and once for the microflow, passing this event, the
        /// identifier, the property's model name and null. The identifiers are read as they stand,
        /// so before assignment both calls receive null.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, OldEntityId, "Entity", null);
            addUsage(this, OldMicroflowId, "Microflow", null);
        }
        #endregion
    }
}
