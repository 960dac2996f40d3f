using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// Model class RpcMessagePartElement. Is contained by RpcOperationElement, and
/// can contain <see cref="ISchemaElement"/>s.
/// </summary>
[ModelClass("WebServices", "RpcMessagePartElementImpl", SdkName = "WebServices$RpcMessagePartElement")]
public sealed class RpcMessagePartElement : DocumentObject<IRpcOperationElement>, IRpcMessagePartElement
{
    /// <summary>
    /// Defines the default part name, which is an empty string.
    /// </summary>
    public const string DEFAULT_PART_NAME = "";
    /// <summary>
    /// Defines the default type name, which is an empty string.
    /// </summary>
    public const string DEFAULT_TYPE_NAME = "";
    /// <summary>
    /// Defines the default element name, which is an empty string.
    /// </summary>
    public const string DEFAULT_ELEMENT_NAME = "";

    private string partName;
    private string typeName;
    private string elementName;

    /// <summary>
    /// RpcMessageParts can either be a "part" which can consist of complex types,
    /// or alternatively they can be an element. In case of a part the typename must
    /// be specified and resolved to a static structure, in the case of an element
    /// some other processing must be done in order to resolve the elementname.
    /// </summary>
    public ISchemaElement CreateSchemaElement(Schema schema)
    {
        // The element is named after the part. What it contains depends on whether a type name or
        // an element name is set.
        var result = new SchemaElement(schema, ElementType.Value, PartName);
        if (TypeName != "")
        {
            // Built-in XSD types become an anonymous simple-content type, so no schema lookup is
            // needed.
            var primitiveType = XmlSchemaUtil.FromBuiltInXsdType(XmlSchemaUtil.CreateXmlQualifiedName(TypeName));
            if (primitiveType != PrimitiveType.Unknown)
            {
                result.SchemaType = new SchemaType(schema, string.Empty)
                {
                    HasSimpleContent = true,
                    SimpleType = primitiveType,
                };
            }
            else
            {
                // A non-built-in type is looked up by name in the schema.
                result.SchemaType = schema.FindType(TypeName);
            }
        }
        else
        {
            // Element-based parts wrap the referenced element in an anonymous sequence under the
            // part name.
            var schemaType = new SchemaType(schema, string.Empty);
            schemaType.SchemaElement = new SchemaElement(schema, ElementType.Sequence);
            // This lookup result is added as a child without a null check.
            var element = schema.FindElement(ElementName);
            schemaType.SchemaElement.AddChildElement(element);
            result.SchemaType = schemaType;
        }
        return result;
    }

    /// <summary>
    /// Creates an instance of the RpcMessagePartElement.
    /// </summary>
    public RpcMessagePartElement(IRpcOperationElement container)
        : base(container)
    {
        partName = DEFAULT_PART_NAME;
        typeName = DEFAULT_TYPE_NAME;
        elementName = DEFAULT_ELEMENT_NAME;
    }

    /// <summary>
    /// Gets or sets the partname of the rpc message part element.
    /// </summary>
    [ModelProperty("PartName", RetentionType.Stored, SdkName = "partName")]
    public string PartName
    {
        get { return partName; }
        set { partName = value; }
    }

    /// <summary>
    /// Gets or sets the typename of the rpc message part element.
    /// </summary>
    [ModelProperty("TypeName", RetentionType.Stored, SdkName = "typeName")]
    public string TypeName
    {
        get { return typeName; }
        set { typeName = value; }
    }

    /// <summary>
    /// Gets or sets the elementname of the rpc message part element.
    /// </summary>
    [ModelProperty("ElementName", RetentionType.Stored, SdkName = "elementName")]
    public string ElementName
    {
        get { return elementName; }
        set { elementName = value; }
    }
}
