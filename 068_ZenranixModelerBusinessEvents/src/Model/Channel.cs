/*
 * Represents one channel of a BusinessEventDefinition, with a name, a description and the list of
 * Messages on it. Its ModelClass sets IndependentProperties to true, as Message does, while the
 * other business event classes leave it unset. Both strings start empty and the message list
 * starts with no entries.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Undo;
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
    [ModelClass("BusinessEvents", "Channel", SdkName = "BusinessEvents$Channel", IndependentProperties = true)]
    public sealed class Channel : DocumentObject<BusinessEventDefinition>
    {
        #region Fields
        readonly UndoAware<string> _channelName;
        readonly UndoAware<string> _description;
        readonly UndoAwareList<Message> messages;

        public const string DEFAULT_CHANNEL_NAME = "";
        public const string DEFAULT_DESCRIPTION = "";
        #endregion

        #region Construction
        public Channel(BusinessEventDefinition container) : base(container)
        {
            _channelName = new UndoAware<string>(this, DEFAULT_CHANNEL_NAME);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);

            // Message's constructor takes a Channel as its container, matching the list this
            // channel holds.
            messages = new UndoAwareList<Message>(this);
        }
        #endregion

        #region Properties
        [ModelProperty("ChannelName", RetentionType.Document, SdkName = "channelName")]
        public string ChannelName
        {
            get { return _channelName.Value; }
            set { _channelName.Value = value; }
        }

        [ModelProperty("Description", RetentionType.Document, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        [ModelProperty("Messages", RetentionType.Document, SdkName = "messages")]
        public IList<Message> Messages
        {
            // Returns the same list instance on every call; callers edit it in place, since there
            // is no setter.
            get { return messages; }
        }
        #endregion
    }
}
