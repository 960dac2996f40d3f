/*
 * Turns an AsyncAPI contract given as YAML into a DefinitionModel holding the service title,
 * description, summary and event list. The YAML is deserialized into an AsyncApiModel. Each
 * channel's subscribe and publish message, or each oneOf alternative of it, becomes an
 * EventDefinitionModel whose attributes come from the resolved payload properties. Subscribe and
 * publish events that share a name without prefix are then merged into one event with both flags
 * set. The parser is exported through MEF as IParser.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using JetBrains.Annotations;
using Zenranix.BusinessEvents.ZenranixBuildExtension.OperationAbstraction;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;
using Zenranix.StudioPro.ExtensionsAPI.Model.BusinessEvents;
using Newtonsoft.Json;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;

public interface IParser
{
    public AsyncApiModel ParseAsyncApiModelFromYaml(string contractYaml);
    public DefinitionModel GetDefinitionModelFromAsyncApiContract(string asyncApiContract);
    public DefinitionModel GetDefinitionModelFromAsyncApiContract(AsyncApiModel asyncApiModel);
    public DefinitionModel FillDefinitionModelFromAsyncApiContract(string asyncApiContract, DefinitionModel instance);
    public IEnumerable<EventDefinitionModel> GetEventsFromAsyncApiModel(AsyncApiModel asyncApiContract);
}


[Export(typeof(IParser))]
public class Parser : IParser
{
    [ImportingConstructor]
    public Parser()
    { }

    public AsyncApiModel ParseAsyncApiModelFromYaml(string contractYaml)
    {
        // Contract keys are matched to model properties by camelCase naming.
        var deserializer = new DeserializerBuilder()
            .IgnoreUnmatchedProperties() //we only care about the Zenranix specific tags
            .WithNamingConvention(CamelCaseNamingConvention.Instance)
            .Build();
        var reader = new StringReader(contractYaml);
        return deserializer.Deserialize<AsyncApiModel>(reader);
    }

    public DefinitionModel FillDefinitionModelFromAsyncApiContract(string asyncApiContract, DefinitionModel instance)
    {
        AsyncApiModel contract = ParseAsyncApiModelFromYaml(asyncApiContract);
        return FillDefinitionModelFromAsyncApiContract(contract, instance);
    }

    /// <summary>
    /// These overloads fill a fresh DefinitionModel. The string overload parses the YAML first.
    /// </summary>
    public DefinitionModel GetDefinitionModelFromAsyncApiContract(string asyncApiContract) => FillDefinitionModelFromAsyncApiContract(asyncApiContract, new DefinitionModel());

    public DefinitionModel GetDefinitionModelFromAsyncApiContract(AsyncApiModel asyncApiModel) => FillDefinitionModelFromAsyncApiContract(asyncApiModel, new DefinitionModel());

    /// <summary>
    /// Overwrites the four fields on the given instance. Any previous Events list is replaced, not
    /// extended.
    /// </summary>
    private DefinitionModel FillDefinitionModelFromAsyncApiContract(AsyncApiModel asyncApiContract, DefinitionModel contract)
    {
        contract.ServiceName = asyncApiContract.Info.Title;
        contract.Description = asyncApiContract.Info.Description;
        contract.Summary = asyncApiContract.Info.XSummary;
        contract.Events = GetEventsFromAsyncApiModel(asyncApiContract).ToList();
        return contract;
    }

    public IEnumerable<EventDefinitionModel> GetEventsFromAsyncApiModel(AsyncApiModel asyncApiContract)
    {
        // A contract without channels yields no events. Its Info section is still read by the
        // caller.
        if (asyncApiContract.Channels == null)
        {
            return new List<EventDefinitionModel>();
        }

        var receiveOperations = new List<EventDefinitionModel>();
        var sendOperations = new List<EventDefinitionModel>();

        foreach (KeyValuePair<string, ChannelModel?> channel in asyncApiContract.Channels)
        {
            // A missing channel value, operation or message gives null here, and null yields no
            // events for that side.
            MessageModel? subscribeMessage = channel.Value?.Subscribe?.Message;
            foreach (var operation in GetEventFromMessage(asyncApiContract, channel, subscribeMessage, OperationAction.Subscribe))
                receiveOperations.Add(operation);

            MessageModel? publishMessage = channel.Value?.Publish?.Message;
            foreach (var operation in GetEventFromMessage(asyncApiContract, channel, publishMessage, OperationAction.Publish))
                sendOperations.Add(operation);
        }

        foreach (EventDefinitionModel receiveOperation in receiveOperations)
        {
            // Matches by the part after the last dot. A subscribe of "a.b.OrderPlaced" and a
            // publish of "c.OrderPlaced" both give "OrderPlaced" and merge.
            EventDefinitionModel? sendOperation = sendOperations.FirstOrDefault(i => i.EventNameWithoutPrefix == receiveOperation.EventNameWithoutPrefix);

            if (sendOperation != null)
            {
                receiveOperation.CanPublish = true;
                // Removing the match keeps it from being emitted again and from pairing with a
                // second receive event.
                sendOperations.Remove(sendOperation);
            }
        }

        // Output order is all subscribe-based events, including the merged ones, followed by the
        // remaining publish-only events.
        return receiveOperations.Concat(sendOperations).ToList();
    }

    private IEnumerable<EventDefinitionModel> GetEventFromMessage(
        AsyncApiModel asyncApiContract,
        KeyValuePair<string, ChannelModel?> channel, 
        MessageModel? message,
        OperationAction operation)
    {
        if (message is null)
            yield break;
        
        // A oneOf message produces one event for each alternative. Otherwise the message itself is
        // resolved, so a reference is followed, and it produces one event.
        if (message.OneOf is not null)
        {
            List<RefItem<MessageModel>> messages = message.OneOf;
            foreach (var i in messages)
            {
                yield return EventFromMessage(i.Value(asyncApiContract), asyncApiContract, channel.Key, operation);
            }
        }
        else
        {
            yield return EventFromMessage(message.Value(asyncApiContract), asyncApiContract, channel.Key, operation);
        }
    }

    private EventDefinitionModel EventFromMessage(MessageModel message, AsyncApiModel asyncApiModel, string channel, OperationAction operation)
    {
        // The payload is resolved against the contract, and each of its properties becomes an
        // attribute, in dictionary order, through CreateAttribute.
        List<AttributeDefinitionModel> attributes = message.Payload.Value(asyncApiModel).Properties.Select(CreateAttribute).ToList();
        string nameWithoutPrefix = message.Name;
        if (nameWithoutPrefix.Contains("."))
        {
            // "com.shop.OrderPlaced" becomes "OrderPlaced". A name without a dot is used
            // unchanged.
            nameWithoutPrefix = nameWithoutPrefix.Substring(nameWithoutPrefix.LastIndexOf('.') + 1);
        }
        return new EventDefinitionModel(message.Name, nameWithoutPrefix, attributes, channel, message.Summary, message.Description, operation);
    }

    [UsedImplicitly]
    public static AttributeDefinitionModel CreateAttribute(KeyValuePair<string, PropertyModel> property) => new(property.Key, property.Value);
}
