/*
 * Describes one business event: its full name, its name without prefix, channel, summary,
 * description, attribute list and publish and subscribe flags. It can be built from a parsed
 * contract message, where the flags come from the one operation it was read from. It can also be
 * built from a channel of an existing business event service, or copied with new flags.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing.AttributeTypeModels;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using Zenranix.StudioPro.ExtensionsAPI.Model.Enumerations;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.Texts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;

public class EventDefinitionModel
{
    public EventDefinitionModel(string eventName, string eventNameWithoutPrefix, List<AttributeDefinitionModel> attributeList, string channel, 
        string summary, string description, OperationAction operation)
    {
        EventName = eventName;
        AttributeList = attributeList;
        Channel = channel;
        EventNameWithoutPrefix = eventNameWithoutPrefix;
        Summary = summary;
        Description = description;
        // Exactly one flag starts true. The parser may later set CanPublish on a subscribe event
        // it merged with a publish event.
        CanPublish = operation == OperationAction.Publish;
        CanSubscribe = operation == OperationAction.Subscribe;
    }

    public EventDefinitionModel(IBusinessEventService document, IChannel channel)
    {
        // Only the channel's first message is read. A channel without messages makes First throw.
        var businessEvent = channel.GetMessages().First();
        // The full name joins the definition's event name prefix and the message name. The prefix
        // is passed as null when the service has no definition.
        EventName = Utils.ConcatenateEventNamePrefixAndBusinessEvent(document.Definition?.EventNamePrefix, businessEvent.MessageName);
        Channel = channel.ChannelName;
        Description = businessEvent.Description;
        // Summary is not set by this constructor and stays null.
        EventNameWithoutPrefix = businessEvent.MessageName;
        CanPublish = businessEvent.CanPublish;
        CanSubscribe = businessEvent.CanSubscribe;
        AttributeList = businessEvent.GetAttributes().Select(i =>
        {
            return new AttributeDefinitionModel(i);
        }).ToList();
    }

    /// <summary>
    /// Uses the first channel of the definition that contains the message. First throws if no
    /// channel contains it.
    /// </summary>
    public EventDefinitionModel(IBusinessEventService document, IBusinessEventDefinition definition, IMessage message) : this(document, definition.GetChannels().First(i => i.GetMessages().Contains(message))) {}

    public EventDefinitionModel(EventDefinitionModel other, bool canPublish, bool canSubscribe)
    {
        EventName = other.EventName;
        EventNameWithoutPrefix = other.EventNameWithoutPrefix;
        Description = other.Description;
        Summary = other.Summary;
        Channel = other.Channel;
        // Both instances share the same list object, so changes to one list show up in the other.
        AttributeList = other.AttributeList;
        CanPublish = canPublish;
        CanSubscribe = canSubscribe;
    }

    public string EventName { get; }
    public string EventNameWithoutPrefix { get; }
    public string? Description { get; set; }
    public string? Summary { get; set; }
    public string Channel { get; set; }
    public List<AttributeDefinitionModel> AttributeList { get; }
    public bool CanPublish { get; set; }
    public bool CanSubscribe { get; set; }
}
