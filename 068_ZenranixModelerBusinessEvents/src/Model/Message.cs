/*
 * Models one message on a Channel: its name, its description, the list of MessageAttributes it
 * carries and two flags, CanPublish and CanSubscribe. Each attribute is a MessageAttribute whose
 * container is a Message, and an attribute may in turn hold an AttributeEnumeration. The
 * constructor creates every wrapper with this message as owner. A new message therefore has empty
 * strings, no attributes and both flags false.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "Message", SdkName = "BusinessEvents$Message", IndependentProperties = true)]
    public sealed class Message : DocumentObject<Channel>
    {
        #region Fields
        readonly UndoAware<string> _messageName;
        readonly UndoAware<string> _description;
        readonly UndoAwareList<MessageAttribute> attributes;
        readonly UndoAware<bool> _canPublish;
        readonly UndoAware<bool> _canSubscribe;

        public const string DEFAULT_MESSAGE_NAME = "";
        public const string DEFAULT_DESCRIPTION = "";
        /// <summary>
        /// Both flags default to false, so both read false on a new message until one is set.
        /// </summary>
        public const bool DEFAULT_CAN_PUBLISH = false;
        public const bool DEFAULT_CAN_SUBSCRIBE = false;
        #endregion

        #region Construction
        public Message(Channel container) : base(container)
        {
            _messageName = new UndoAware<string>(this, DEFAULT_MESSAGE_NAME);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);

            attributes = new UndoAwareList<MessageAttribute>(this);

            _canPublish = new UndoAware<bool>(this, DEFAULT_CAN_PUBLISH);
            _canSubscribe = new UndoAware<bool>(this, DEFAULT_CAN_SUBSCRIBE);
        }
        #endregion

        #region Properties
        [ModelProperty("MessageName", RetentionType.Document, SdkName = "messageName")]
        public string MessageName
        {
            get { return _messageName.Value; }
            set { _messageName.Value = value; }
        }

        [ModelProperty("Description", RetentionType.Document, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        [ModelProperty("Attributes", RetentionType.Document, SdkName = "attributes")]
        public IList<MessageAttribute> Attributes
        {
            // Exposes the live list; there is no setter, so attributes are added or removed on
            // this instance.
            get { return attributes; }
        }

        [ModelProperty("CanPublish", RetentionType.Document, SdkName = "canPublish")]
        public bool CanPublish
        {
            get { return _canPublish.Value; }
            // The two flags are independent: nothing here stops both from being true or both from
            // being false.
            set { _canPublish.Value = value; }
        }

        [ModelProperty("CanSubscribe", RetentionType.Document, SdkName = "canSubscribe")]
        public bool CanSubscribe
        {
            get { return _canSubscribe.Value; }
            set { _canSubscribe.Value = value; }
        }
        #endregion
    }
}
