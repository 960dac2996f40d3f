/*
 * Ties a message name and an operation string to an entity and a microflow inside a
 * BusinessEventService, which lists it in OperationImplementations. Through IHasUsages, it reports
 * the entity and microflow to a callback supplied by the caller.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "ServiceOperation", SdkName = "BusinessEvents$ServiceOperation")]
    public sealed class ServiceOperation : DocumentObject<BusinessEventService>, IHasUsages
    {
        #region Fields
        readonly UndoAware<string> _messageName;
        readonly UndoAware<string> _operation;
        readonly UndoAware<EntityIdentifier> _entityId;
        readonly UndoAware<MicroflowIdentifier> _microflowId;

        public const string DEFAULT_MESSAGE_NAME = "";
        public const string DEFAULT_OPERATION = "";
        #endregion

        #region Construction
        public ServiceOperation(BusinessEventService container) : base(container)
        {
            _messageName = new UndoAware<string>(this, DEFAULT_MESSAGE_NAME);
            _operation = new UndoAware<string>(this, DEFAULT_OPERATION);
            // The two identifier wrappers get no start value, unlike OldConsumedBusinessEvent,
            // which passes null explicitly.
            _entityId = new UndoAware<EntityIdentifier>(this);
            _microflowId = new UndoAware<MicroflowIdentifier>(this);
        }
        #endregion

        #region Properties
        [ModelProperty("MessageName", RetentionType.Document, SdkName = "messageName")]
        public string MessageName
        {
            get { return _messageName.Value; }
            set { _messageName.Value = value; }
        }

        [ModelProperty("Operation", RetentionType.Document, SdkName = "operation")]
        public string Operation
        {
            get { return _operation.Value; }
            set { _operation.Value = value; }
        }

        [ModelProperty("Entity", RetentionType.Document, SdkName = "entity")]
        public EntityIdentifier EntityId
        {
            get { return _entityId.Value; }
            set
            {
                // Entity is required: null throws before anything is stored, leaving the previous
                // identifier in place.
                if (value == null) throw new System.ArgumentNullException("value");
                _entityId.Value = value;
            }
        }

        /// <summary>
        /// Microflow, by contrast, is marked Optional, and its setter takes any value, null
        /// included.
        /// </summary>
        [ModelProperty("Microflow", RetentionType.Document, SdkName = "microflow", Optional = true)]
        public MicroflowIdentifier MicroflowId
        {
            get { return _microflowId.Value; }
            set { _microflowId.Value = value; }
        }
        #endregion

        #region IHasUsages Members
        /// <summary>
        /// Reports both references with the property's model name and null as the last argument;
        /// the microflow is reported even when unset, so the callback receives whatever MicroflowId
        /// holds.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            addUsage(this, EntityId, "Entity", null);
            addUsage(this, MicroflowId, "Microflow", null);
        }
        #endregion
    }
}
