using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration;

/// <summary>
/// Model class RpcOperationElement. Is contained by OperationInfo, and
/// contains RpcMessagePartElements.
/// </summary>
[ModelClass("WebServices", "RpcOperationElementImpl", SdkName = "WebServices$RpcOperationElement")]
public sealed class RpcOperationElement : DocumentObject<IOperationInfo>, IRpcOperationElement
{
    /// <summary>
    /// Defines the default name, which is an empty string.
    /// </summary>
    public const string DEFAULT_NAME = "";

    private string name;
    private readonly IList<RpcMessagePartElement> messagePartElements;

    /// <summary>
    /// Gets the message part elements.
    /// </summary>
    public ReadOnlyList<RpcMessagePartElement> MessagePartElements
    {
        get { return MessagePartElementsStorage.ReadOnly(); }
    }

    /// <summary>
    /// Added a message part element.
    /// </summary>
    public void AddRpcMessagePartElement(RpcMessagePartElement rpcMessagePartElement)
    {
        MessagePartElementsStorage.Add(rpcMessagePartElement);
    }

    /// <summary>
    /// Creates the schema declarations of the elements enclosed in this document.
    /// </summary>
    [CanBeNull]
    public ISchemaElement? CreateSchemaElement()
    {
        // The schema comes from three container levels up. Without a schema there is nothing to
        // describe, so null is returned.
        var schema = Container.Container.Container.Schema;
        if (schema is null)
            return null;
        // The operation element is a sequence of its parts, in the order they were added.
        var result = new SchemaElement(schema, ElementType.Value, Name);
        var schemaType = new SchemaType(schema, string.Empty);
        schemaType.SchemaElement = new SchemaElement(schema, ElementType.Sequence);
        foreach (var messagePartElement in messagePartElements)
        {
            var schemaElement = messagePartElement.CreateSchemaElement(schema);
            schemaType.SchemaElement.Children.Add(schemaElement);
        }
        result.SchemaType = schemaType;
        return result;
    }

    /// <summary>
    /// Creates a new instance of the RpcOperationElement model class
    /// </summary>
    public RpcOperationElement(IOperationInfo container)
        : base(container)
    {
        name = DEFAULT_NAME;
        messagePartElements = new List<RpcMessagePartElement>();
    }

    /// <summary>
    /// Gets or sets the name of the rpc operation.
    /// </summary>
    [ModelProperty("Name", RetentionType.Stored, SdkName = "name")]
    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    /// <summary>
    /// Gets the storage implementation of the messagePartElements list
    /// </summary>
    [ModelProperty("MessagePartElements", RetentionType.Stored, SdkName = "messagePartElements")]
    private IList<RpcMessagePartElement> MessagePartElementsStorage
    {
        get { return messagePartElements; }
    }
}
