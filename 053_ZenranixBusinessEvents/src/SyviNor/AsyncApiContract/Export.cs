/*
 * Builds an AsyncAPI 2.2.0 document from a service contract's event definitions and serializes it
 * to YAML or JSON. GenerateAsyncApiModel keeps only events that can publish or subscribe, then
 * builds three dictionaries from that list: channels keyed by each event's channel, messages keyed
 * by the sanitized event name, and payload schemas keyed by that name plus "Payload". Channel
 * operations and messages point at those entries through "#/components/..." reference strings, so
 * the key-building helpers and the reference strings must stay in step.
 */
using System.Text.RegularExpressions;
using Zenranix.BusinessEvents.ZenranixBuildExtension;
using Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;
using System.ComponentModel.Composition;

namespace Zenranix.BusinessEvents.SyviNor.AsyncApiContract
{
    [Export(typeof(IExport))]
    public class Export : IExport
    {
        /// <summary>
        /// Matches any character other than ASCII letters, digits, dot, hyphen and underscore; the
        /// topic pattern below also leaves out the hyphen, so hyphens are stripped there.
        /// </summary>
        private readonly Regex badNamesCharsRegex = new("[^a-zA-Z0-9\\.\\-_]");
        private readonly Regex badTopicNamesCharsRegex = new("[^a-zA-Z0-9\\._]");
        [ImportingConstructor]
        public Export(IModelGenerator modelGenerator)
        {

        }

        /// <summary>
        /// Removes every character outside letters, digits, dot and underscore, keeps at most the
        /// first 100 that remain and lowercases them, so "Order-Created!" becomes "ordercreated";
        /// input that strips to nothing yields an empty string.
        /// </summary>
        private string SanitizeNameForKafka(string name)
        {
            name = badTopicNamesCharsRegex.Replace(name, string.Empty);
            return name[..Math.Min(100, name.Length)].ToLower();
        }

        /// <summary>
        /// Replaces each disallowed character with a hyphen rather than dropping it, so "Order
        /// Created" becomes "Order-Created"; distinct names such as "A B" and "A-B" give the same
        /// result.
        /// </summary>
        private string SanitizeName(string name) => badNamesCharsRegex.Replace(name, "-");

        /// <summary>
        /// Returns the text before the first dot once every dot-separated part parses as an int:
        /// "2.10.3" gives "2", while "1.x", "1..2" or an empty string throw, because an empty part
        /// fails int.TryParse.
        /// </summary>
        private string GetMajorVersionNumber(string version)
        {
            var versionParts = version.Split('.');

            if (versionParts.Any(versionPiece => !int.TryParse(versionPiece, out _)))
            {
                throw new Exception("Service document contains non numeric characters in its version.");
            }

            return versionParts[0];
        }

        /// <summary>
        /// Schema key for an event, e.g. "Order Created" gives "Order-CreatedPayload";
        /// CreateMessageModel's schema reference uses the same function so the two match.
        /// </summary>
        private string ToPayloadName(string name) => SanitizeName(name) + "Payload";

        /// <summary>
        /// Maps each attribute name to the contract model of its type; a null attribute list leaves
        /// Properties null, which both serializers omit, and two attributes with the same name make
        /// ToDictionary throw.
        /// </summary>
        public PayloadModel EventToPayload(EventDefinitionModel evt) => new()
        {
            Type = "object",
            Properties = evt.AttributeList?.ToDictionary(i => i.Name, i => i.Type.CreateContractModel())
        };

        /// <summary>
        /// Each operation it adds points at the shared "kafka" operation trait and at the message
        /// keyed by the sanitized event name. An event with neither flag throws, but
        /// GenerateAsyncApiModel filters such events out first.
        /// </summary>
        private ChannelModel CreateChannel(EventDefinitionModel evt)
        {
            if (!evt.CanSubscribe && !evt.CanPublish)
            {
                throw new InvalidOperationException("no publish or subscribe operations defined");
            }

            var channel = new ChannelModel();

            if (evt.CanSubscribe)
            {
                channel.Subscribe = new()
                {
                    OperationId = "receive" + SanitizeName(evt.EventNameWithoutPrefix) + "Events",
                    Traits = [new() { Ref = "#/components/operationTraits/kafka" }],
                    Message = new() { Ref = "#/components/messages/" + SanitizeName(evt.EventNameWithoutPrefix) }
                };

            }

            if (evt.CanPublish)
            {
                channel.Publish = new()
                {
                    OperationId = "send" + SanitizeName(evt.EventNameWithoutPrefix) + "Events",
                    Traits = [new() { Ref = "#/components/operationTraits/kafka" }],
                    Message = new() { Ref = "#/components/messages/" + SanitizeName(evt.EventNameWithoutPrefix) }
                };
            }

            return channel;
        }

        /// <summary>
        /// Name keeps the full event name while the title uses the unprefixed one; the payload
        /// reference must equal the schema key built with ToPayloadName.
        /// </summary>
        private MessageModel CreateMessageModel(EventDefinitionModel evt) => new()
        {
            Name = evt.EventName,
            Title = evt.EventNameWithoutPrefix + " event",
            Description = evt.Description,
            Summary = evt.Summary,
            ContentType = "application/json",
            Traits = [new() { Ref = "#/components/messageTraits/commonHeaders" }],
            Payload = new() { Ref = "#/components/schemas/" + ToPayloadName(evt.EventNameWithoutPrefix) }
        };

        public AsyncApiModel GenerateAsyncApiModel(DefinitionModel serviceContractModel)
        {
            return GenerateAsyncApiModel(serviceContractModel, serviceContractModel.Events);
        }

        public AsyncApiModel GenerateAsyncApiModel(DefinitionModel serviceContractModel, List<EventDefinitionModel> events)
        {

            // Checked before the events are looked at, so an empty service name fails even when no
            // event qualifies.
            if (string.IsNullOrWhiteSpace(serviceContractModel.ServiceName))
            {
                throw new ArgumentException("Service name should not be empty");
            }

            events = events.Where(i => i.CanSubscribe || i.CanPublish).ToList();
            // Each ToDictionary throws ArgumentException on a duplicate key, so two events on one
            // channel, or two names that sanitize to the same text, stop generation.
            var channel = events.ToDictionary(i => i.Channel, CreateChannel);
            var messages = events.ToDictionary(i => SanitizeName(i.EventNameWithoutPrefix), CreateMessageModel);
            var payloads = events.ToDictionary(i => ToPayloadName(i.EventNameWithoutPrefix), EventToPayload);

            return new()
            {
                Asyncapi = "2.2.0",
                Info = new()
                {
                    Title = serviceContractModel.ServiceName,
                    Version = "1.0.0",
                    Description = serviceContractModel.Description,
                    XSummary = serviceContractModel.Summary,
                    XZenranixGenerated = true
                },
                Channels = channel,
                Components = new()
                {
                    Messages = messages,
                    Schemas = payloads,
                    MessageTraits = new() { { "commonHeaders", GetMessageTraitsModel() } },
                    OperationTraits = new() { { "kafka", GetOperationTraitsModel() } }
                },
                DefaultContentType = "application/json"

            };
        }

        public string SerializeAsyncApiModelToYaml(AsyncApiModel asyncApiModel)
        {
            // Ranks the top-level keys, which are given to CustomOrderTypeInspector below so the
            // YAML lists them in this order.
            var propertyOrder = new Dictionary<string, int>
            {
                { "asyncapi", 1 },
                { "info", 2 },
                { "channels", 3 },
                { "components", 4 },
                { "defaultContentType", 5 }
            };
            // No anchors or aliases are emitted, so an object reached twice is written out in full
            // each time.
            var serializer = new SerializerBuilder()
                .WithNamingConvention(CamelCaseNamingConvention.Instance)
                .DisableAliases()
                .ConfigureDefaultValuesHandling(DefaultValuesHandling.OmitNull)
                .WithTypeInspector(x => new CustomOrderTypeInspector(x, propertyOrder))
                .Build();
            return serializer.Serialize(asyncApiModel);
        }

        public string SerializeAsyncApiModelToJson(AsyncApiModel asyncApiModel)
        {
            // Property names are camel-cased even when given explicitly, but dictionary keys such
            // as channel names and header names like ce_id are kept as they are.
            var jsonSerializerSettings = new JsonSerializerSettings()
            {
                NullValueHandling = NullValueHandling.Ignore,
                ContractResolver = new DefaultContractResolver
                {
                    NamingStrategy = new CamelCaseNamingStrategy
                    {
                        ProcessDictionaryKeys = false,
                        OverrideSpecifiedNames = true
                    }
                }
            };
            return JsonConvert.SerializeObject(asyncApiModel, jsonSerializerSettings);
        }

        /// <summary>
        /// Four ce_ headers are required; ce_specversion is limited to "1.0" and content-type to
        /// application/json, and the other headers are optional.
        /// </summary>
        private static MessageTraitsModel GetMessageTraitsModel()
        {
            var cloudEventsHeaders = new HeadersModel()
            {
                Type = "object",
                Required = ["ce_specversion", "ce_id", "ce_source", "ce_type"],
                Properties = new()
                {
                    {"ce_specversion", new(){
                        Type = "string",
                        Description = "The version of the CloudEvents specification which the event uses.",
                        Enum = ["1.0"]
                    }},
                    {"ce_id", new(){
                        Type="string",
                        MinLength = 1,
                        Description = "Identifies the event."
                    }},
                    {"ce_source", new(){
                        Type="string",
                        Format="uri-reference",
                        MinLength=1,
                        Description="Identifies the context in which an event happened."
                    }},
                    {"ce_type", new(){
                         Type="string",
                         MinLength=1,
                         Description="Describes the type of event related to the originating occurrence."
                    }},
                    {"ce_service",new(){
                         Type="string",
                         Description="Describes the service name in which this event was defined."
                    }},
                    {"ce_subject",new(){
                        Type="string",
                        Description="Describes the subject of the event in the context of the event\r\nproducer (identified by source)."
                    }},
                    {"ce_time",new(){
                        Type="string",
                        Format="date-time",
                        Description="Timestamp of when the occurrence happened. Must adhere to RFC\r\n3339."
                    }},
                    {"content-type",new(){
                        Type="string",
                        Enum=["application/json"]
                    }}
                }
            };
            return new()
            {
                Name = "cloudevents-headers",
                Summary = "\r\nMessage headers used by CloudEvents spec in binary content mode Kafka\r\nbinding (see\r\nhttps://github.com/cloudevents/spec/blob/v1.0.1/kafka-protocol-binding.md)",
                Headers = cloudEventsHeaders
            };
        }

        /// <summary>
        /// Declares the Kafka message key as a string; every operation built by CreateChannel
        /// refers to this trait.
        /// </summary>
        private static OperationTraitsModel GetOperationTraitsModel()
        {
            var bindingKey = new BindingKeyModel()
            {
                Type = "string",
                Description = "Event Id"
            };
            var binding = new BindingModel() { Key = bindingKey };
            return new() { Bindings = new() { { "kafka", binding } } };
        }
    }

}
