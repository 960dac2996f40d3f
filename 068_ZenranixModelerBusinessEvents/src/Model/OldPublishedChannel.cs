using System;
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.IntegrationOverview;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.BusinessEvents.Model
{
	/// <summary>
	///     Represents an exposed web service implementation of an application that is able to publish messages to other
	///     applications.
	/// </summary>
	[ModelClass("BusinessEvents", "PublishedChannel", SdkName = "BusinessEvents$PublishedChannel")]
	[Obsolete]
	public class OldPublishedChannel : DocumentObject<OldPublishedBusinessEventService>
	{
		public const string DEFAULT_CHANNEL_ID = "";
		public const string DEFAULT_CHANNEL_NAME = "";
		public const string DEFAULT_DESCRIPTION = "";

		/// <summary>
		/// The fields are undo-aware, so changes to them take part in undo and redo.
		/// </summary>
		private readonly UndoAware<string> _channelId;
		private readonly UndoAware<string> _channelName;
		private readonly UndoAware<string> _description;
		/// <summary>
		/// The contained messages are owned by this channel and held in an undo-aware list.
		/// </summary>
		private readonly UndoAwareList<OldPublishedMessage> messages;

		/// <summary>
		///     Initializes a new instance of the <see cref="OldPublishedChannel" /> class.
		/// </summary>
		/// <param name="container">The parent object.</param>
		public OldPublishedChannel(OldPublishedBusinessEventService container)
			: base(container)
		{
			// Every field starts from the empty-string defaults declared above, so a new channel
			// has an empty id, name and description, not null ones.
			_channelId = new UndoAware<string>(this, DEFAULT_CHANNEL_ID);
			_channelName = new UndoAware<string>(this, DEFAULT_CHANNEL_NAME);
			_description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
			messages = new UndoAwareList<OldPublishedMessage>(this);
		}

		/// <summary>
		///     Gets or sets the channel id of the published channel.
		///     For protocol metadata using topic branches (such as Apache Kaka eventuate), this will be the full topic branch
		///     name. For other protocols, this will be identical to the channel name.
		/// </summary>
		/// <value>The channel's id.</value>
		[ModelProperty(
			"ChannelId",
			RetentionType.Unit,
			SdkName = "channelId")]
		public string OldChannelId
		{
			get { return _channelId.Value; }
			set { _channelId.Value = value; }
		}

		/// <summary>
		///     Gets the channel name of the published channel.
		///     For protocol metadata using topic branches (such as Apache Kaka eventuate), this will be the last part of the topic
		///     branch name.
		///     For other protocols, this will be identical to the channel id.
		/// </summary>
		/// <value>The channel's Name.</value>
		[ModelProperty(
			"ChannelName",
			RetentionType.Unit,
			SdkName = "channelName")]
		public string OldChannelName
		{
			get { return _channelName.Value; }
			set { _channelName.Value = value; }
		}

		/// <summary>
		///     Gets or sets the description of this channel.
		/// </summary>
		/// <value>The description.</value>
		[ModelProperty(
			"Description",
			RetentionType.Unit,
			SdkName = "description")]
		public string OldDescription
		{
			get { return _description.Value; }
			set { _description.Value = value; }
		}

		/// <summary>
		///     Gets the messages in this channel.
		/// </summary>
		/// <value>The messages.</value>
		[ModelProperty(
			"Messages",
			RetentionType.Unit,
			SdkName = "messages")]
		public IList<OldPublishedMessage> OldMessages
		{
			get { return messages; }
		}
	}

	/// <summary>
	///     Represents a message format in a contract against which is published by the service.
	/// </summary>
	[ModelClass("BusinessEvents", "PublishedMessage", SdkName = "BusinessEvents$PublishedMessage")]
	[Obsolete]
	public class OldPublishedMessage : DocumentObject<OldPublishedChannel>, IHasUsages, IStorageObject
	{
		/// <summary>
		/// Every default is the empty string, so a new message has no name, description or summary
		/// set.
		/// </summary>
		public const string DEFAULT_EVENT_NAME = "";
		public const string DEFAULT_DESCRIPTION = "";
		public const string DEFAULT_SUMMARY = "";

		private readonly UndoAware<EntityIdentifier> _entityId;
		private readonly UndoAware<string> _eventName;
		private readonly UndoAware<string> _description;
		private readonly UndoAware<string> _summary;
		private readonly UndoAwareList<OldPublishedMessageAttribute> attributes;

		/// <summary>
		///     Initializes a new instance of the <see cref="OldPublishedMessage" /> class.
		/// </summary>
		/// <param name="container">The parent object.</param>
		public OldPublishedMessage(OldPublishedChannel container)
			: base(container)
		{
			// The entity starts as null, even though the setter rejects null, so a freshly created
			// message has no entity until one is assigned.
			_entityId = new UndoAware<EntityIdentifier>(this, null);
			_eventName = new UndoAware<string>(this, DEFAULT_EVENT_NAME);
			_description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
			_summary = new UndoAware<string>(this, DEFAULT_SUMMARY);
			attributes = new UndoAwareList<OldPublishedMessageAttribute>(this);
		}

		/// <summary>
		///     Gets or sets the entity to which the published entity is to be mapped.
		/// </summary>
		/// <value>The entity.</value>
		[ModelProperty(
			"Entity",
			RetentionType.Unit,
			SdkName = "entity")]
		public EntityIdentifier OldEntityId
		{
			get { return _entityId.Value; }
			set
			{
				if (value == null)
				{
					// Null is rejected here, but the constructor default is still null, so readers
					// of the getter must still allow for null.
					throw new ArgumentNullException("value");
				}
				_entityId.Value = value;
			}
		}

		/// <summary>
		///     Gets or sets the message name, also used for building the operation name.
		/// </summary>
		/// <value>The message name.</value>
		[ModelProperty(
			"EventName",
			RetentionType.Unit,
			SdkName = "eventName")]
		public string OldEventName
		{
			get { return _eventName.Value; }
			set { _eventName.Value = value; }
		}


		/// <summary>
		///     Gets or sets the description of this message.
		/// </summary>
		/// <value>The description.</value>
		[ModelProperty(
			"Description",
			RetentionType.Unit,
			SdkName = "description")]
		public string OldDescription
		{
			get { return _description.Value; }
			set { _description.Value = value; }
		}

		/// <summary>
		///     Gets or sets a summary of the business event
		/// </summary>
		/// <value>The summary.</value>
		[ModelProperty(
			"Summary",
			RetentionType.Unit,
			SdkName = "summary")]
		public string OldSummary
		{
			get { return _summary.Value; }
			set { _summary.Value = value; }
		}

		/// <summary>
		///     Gets the attributes in this message.
		/// </summary>
		/// <value>The attributes.</value>
		[ModelProperty(
			"Attributes",
			RetentionType.Unit,
			SdkName = "attributes")]
		public IList<OldPublishedMessageAttribute> OldAttributes
		{
			get { return attributes; }
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// This reports the mapped entity as a usage under the name "Entity".
			addUsage(this, OldEntityId, "Entity");
		}
	}

	/// <summary>
	///     Represents a message-attribute structure of a chanel in a contract against which is published by the service. For
	///     example, a message "OpenOrder" may have an attribute "Order" of the complextype "Order".
	/// </summary>
	[ModelClass("BusinessEvents", "PublishedMessageAttribute", SdkName = "BusinessEvents$PublishedMessageAttribute")]
	[Obsolete]
	public class OldPublishedMessageAttribute : DocumentObject<OldPublishedMessage>, IHasUsages, IStorageObject
	{
		/// <summary>
		/// Both defaults are empty strings.
		/// </summary>
		public const string DEFAULT_EXPOSED_NAME = "";
		public const string DEFAULT_DESCRIPTION = "";

		private readonly UndoAware<AttributeIdentifier> _attributeId;
		private readonly UndoAware<AttributeTypeBase> _attributeType;
		private readonly UndoAware<string> _exposedName;
		private readonly UndoAware<string> _description;

		/// <summary>
		///     Initializes a new instance of the <see cref="OldPublishedMessageAttribute" /> class.
		/// </summary>
		/// <param name="container">The parent object.</param>
		public OldPublishedMessageAttribute(OldPublishedMessage container)
			: base(container)
		{
			// The attribute id starts as null, even though the setter rejects null.
			_attributeId = new UndoAware<AttributeIdentifier>(this, null);
			// The default type is a string attribute with length 200. It is created with this
			// attribute as its container, the same thing the setter does for any type assigned
			// later.
			_attributeType = new UndoAware<AttributeTypeBase>(this, new StringAttributeType(this, 200));
			_exposedName = new UndoAware<string>(this, DEFAULT_EXPOSED_NAME);
			_description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
		}

		/// <summary>
		///     Gets or sets the original attribute which is exposed through this attribute.
		///     The attribute must be part of the mapped entity of the message.
		/// </summary>
		/// <value>The attribute.</value>
		[ModelProperty(
			"Attribute",
			RetentionType.Unit,
			SdkName = "attribute")]
		public AttributeIdentifier OldAttributeId
		{
			get { return _attributeId.Value; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_attributeId.Value = value;
			}
		}

		/// <summary>
		///     Gets or sets the type of the mapped attribute.
		/// </summary>
		/// <value>The type of the mapped attribute.</value>
		[ModelProperty(
			"AttributeType",
			RetentionType.Unit,
			SdkName = "attributeType")]
		public AttributeTypeBase OldAttributeType
		{
			get { return _attributeType.Value; }
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				_attributeType.Value = value;
				// The new type is re-parented to this attribute after storing it, so the type
				// always belongs to the attribute that holds it.
				value.Container = this;
			}
		}

		/// <summary>
		///     Gets or sets the (unique) name which is exposed for this mapped attribute. This is refered to in visitors, etc.
		/// </summary>
		/// <value>The exposed name.</value>
		[ModelProperty(
			"ExposedName",
			RetentionType.Unit,
			SdkName = "exposedName")]
		public string OldExposedName
		{
			get { return _exposedName.Value; }
			set { _exposedName.Value = value; }
		}

		/// <summary>
		///     Gets or sets the description of this mapped attribute.
		/// </summary>
		/// <value>The description.</value>
		[ModelProperty(
			"Description",
			RetentionType.Unit,
			SdkName =  "description")]
		public string OldDescription
		{
			get { return _description.Value; }
			set { _description.Value = value; }
		}

		public void CollectUsages(AddUsageCallback addUsage)
		{
			// This reports the exposed attribute as a usage under the name "Attribute".
			addUsage(this, OldAttributeId, "Attribute");
		}
	}
}
