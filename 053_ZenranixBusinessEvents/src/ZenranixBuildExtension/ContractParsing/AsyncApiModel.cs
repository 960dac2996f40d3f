/*
 * Object model for an AsyncAPI contract, read and written through YamlDotNet and Newtonsoft.Json
 * attributes. AsyncApiModel is the root. Its channels hold subscribe and publish operations, and
 * their messages, payloads and traits may be written inline or as a $ref pointing into Components.
 * Each referenceable type derives from RefItem<T>, so callers pass the root model to Value and get
 * back either the inline object or the target that ResolveRef finds. YamlMember attributes force
 * double-quoted scalars on free-text fields and keep the x- extension keys exactly as written.
 */
using YamlDotNet.Core;
using YamlDotNet.Serialization;
using JsonPropertyName = Newtonsoft.Json.JsonPropertyAttribute;

namespace Zenranix.BusinessEvents.ZenranixBuildExtension.ContractParsing
{
    public class AsyncApiModel
    {
        public string Asyncapi { get; set; }

        public InfoModel Info { get; set; }

        public Dictionary<string, ChannelModel> Channels { get; set; }

        public ComponentsModel Components { get; set; }

        public string DefaultContentType { get; set; }
    }

    public class InfoModel
    {
        [YamlMember(ScalarStyle = ScalarStyle.DoubleQuoted)]
        public string Title { get; set; }
        [YamlMember(ScalarStyle = ScalarStyle.DoubleQuoted)]
        public string Version { get; set; }
        [YamlMember(ScalarStyle = ScalarStyle.DoubleQuoted)]
        public string? Description { get; set; }
        /// <summary>
        /// Setting ApplyNamingConventions to false keeps the literal "x-summary" key whatever
        /// naming convention the YAML serializer uses, and the JsonProperty alias does the same for
        /// Newtonsoft.
        /// </summary>
        [YamlMember(Alias = "x-summary", ApplyNamingConventions = false, ScalarStyle = ScalarStyle.DoubleQuoted)]
        [JsonPropertyName("x-summary")]
        public string? XSummary { get; set; }
        /// <summary>
        /// No ScalarStyle is set here, so the flag is emitted as a plain boolean and not a quoted
        /// string.
        /// </summary>
        [YamlMember(Alias = "x-zenranix-generated", ApplyNamingConventions = false)]
        [JsonPropertyName("x-zenranix-generated")]
        public bool XZenranixGenerated { get; set; }
    }

    public class ChannelModel
    {
        public OperationModel Subscribe { get; set; }
        public OperationModel Publish { get; set; }
    }

    public class OperationModel
    {
        public string OperationId { get; set; }
        public List<OperationTraitsModel>? Traits { get; set; }
        public MessageModel Message { get; set; }
    }

    public class ComponentsModel
    {
        public Dictionary<string, MessageModel> Messages { get; set; }
        public Dictionary<string, PayloadModel> Schemas { get; set; }
        public Dictionary<string, MessageTraitsModel>? MessageTraits { get; set; }
        public Dictionary<string, OperationTraitsModel>? OperationTraits { get; set; }
    }


    /// <summary>
    /// A message can carry a $ref inherited from RefItem, its own fields, or a OneOf list of
    /// further message references, and each of those references has to be resolved separately
    /// through Value.
    /// </summary>
    public class MessageModel : RefItem<MessageModel>
    {
        public List<RefItem<MessageModel>>? OneOf { get; set; }
        public string? Name { get; set; }
        public string? Title { get; set; }
        [YamlMember(ScalarStyle = ScalarStyle.DoubleQuoted)]
        public string? Description { get; set; }
        [YamlMember(ScalarStyle = ScalarStyle.DoubleQuoted)]
        public string? Summary { get; set; }
        public string? ContentType { get; set; }
        public List<MessageTraitsModel>? Traits { get; set; }
        public PayloadModel? Payload { get; set; }
    }

    public class PayloadModel : RefItem<PayloadModel>
    {
        public string? Type { get; set; }
        public Dictionary<string, PropertyModel>? Properties { get; set; }
    }

    public class MessageTraitsModel : RefItem<MessageTraitsModel>
    {
        public string? Name { get; set; }
        [YamlMember(ScalarStyle = ScalarStyle.DoubleQuoted)]
        public string? Summary { get; set; }
        public HeadersModel? Headers { get; set; }
    }

    /// <summary>
    /// Operation traits are referenceable too, so an entry in OperationModel.Traits may only hold a
    /// $ref into Components.OperationTraits.
    /// </summary>
    public class OperationTraitsModel : RefItem<OperationTraitsModel>
    {
        public Dictionary<string, BindingModel> Bindings { get; set; }
    }

    public class BindingModel
    {
        public BindingKeyModel Key { get; set; }
    }

    public class BindingKeyModel
    {
        public string Type { get; set; }
        [YamlMember(ScalarStyle = ScalarStyle.DoubleQuoted)]
        public string Description { get; set; }
    }


    public class HeadersModel
    {
        public string? Type { get; set; }
        public List<string> Required { get; set; }
        public Dictionary<string, PropertyModel> Properties { get; set; }
    }

    public class PropertyModel
    {
        public PropertyModel()
        {
        }

        public PropertyModel(string? type, string? description)
        {
            Type = type;
            // An empty description is normalised to null, so new PropertyModel("string", "")
            // leaves Description null and it is treated like an absent description rather than an
            // empty string.
            Description = !string.IsNullOrEmpty(description) ? description : null;
        }

        public string? Type { get; set; }
        public string? Format { get; set; }
        public List<string>? Enum { get; set; }
        public int? MaxLength { get; set; }
        [YamlMember(ScalarStyle = ScalarStyle.DoubleQuoted)]
        public string? Description { get; set; }
        public int? MinLength { get; set; }
    }

    /// <summary>
    /// Non-generic base that holds only the $ref string, so the constraint on RefItem&lt;T&gt; can
    /// require it and ResolveRef can return a common type.
    /// </summary>
    public class RefItem
    {
        // https://xoofx.github.io/YamlDotNet/docs/serialization/serializernamingconventions.html
        [YamlMember(Alias = "$ref", ScalarStyle = ScalarStyle.SingleQuoted)]
        [JsonPropertyName("$ref")]
        public string? Ref { get; set; }
    }

    /// <summary>
    /// The constraint T : RefItem lets Value cast the resolved object, or this instance, to the
    /// concrete model type.
    /// </summary>
    public class RefItem<T> : RefItem where T : RefItem
    {
        public T Value(AsyncApiModel entry)
        {
            // When Ref is set, the whole root model and the reference string go to
            // ResolveRef.Resolve, and the result is cast to T. Otherwise the object returns
            // itself. The as-cast gives null if the resolved object is not a T.
            return Ref != null ? ResolveRef.Resolve(entry, Ref) as T : this as T;
        }
    }
}
