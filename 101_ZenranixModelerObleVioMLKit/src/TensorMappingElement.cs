/*
 * Describes one model tensor inside an MLModelEntityMappings container: its name, element type,
 * two lists of TensorDimension and an optional link to a domain-model attribute. The constructor
 * wraps the scalar values and both shape lists in undo-aware holders, so edits go through the undo
 * system and are stored under the listed SdkName keys. The attribute link is stored only as an
 * AttributeIdentifier. The Attribute property resolves it on read and stores the identifier on
 * write, and CollectUsages reports that identifier so references to the attribute can be tracked.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit;

[ModelClass("MLMappings", "TensorMappingElement", SdkName = "MLMappings$TensorMappingElement")]
[UIName("Tensor")]
[DebuggerDisplay("TensorMappingElement '{TensorName}'")]
[SelectableElement]
public sealed class TensorMappingElement : DocumentObject<MLModelEntityMappings>, ITensorMappingElement
{
    public const string DEFAULT_TENSOR_NAME = "";
    public const TensorType DEFAULT_TENSOR_TYPE = TensorType.UnknownTensor;

    readonly UndoAware<string> _tensorName;
    readonly UndoAware<TensorType> _tensorType;
    readonly UndoAwareList<TensorDimension> tensorShape;
    readonly UndoAwareList<TensorDimension> staticTensorShape;
    readonly UndoAware<AttributeIdentifier> _attributeId;

    [UINameProperty]
    public string FullName => Identifier.ToString();
    /// <summary>
    /// Built from the container's identifier and TensorName, so renaming the tensor also changes
    /// this identifier and FullName.
    /// </summary>
    public TensorMappingElementIdentifier Identifier => new(Container.Identifier, Name);
    public string Name => TensorName;
    Identifier IIdentifiable.Identifier => Identifier;

    public TensorMappingElement(MLModelEntityMappings container) : base(container)
    {
        _tensorName = new(this, DEFAULT_TENSOR_NAME);
        _tensorType = new(this, DEFAULT_TENSOR_TYPE);

        tensorShape = new(this);
        staticTensorShape = new(this);
        _attributeId = new(this);
    }

    [ModelProperty("TensorName", RetentionType.Storage, SdkName = "tensorName")]
    public string TensorName
    {
        get => _tensorName.Value;
        set => _tensorName.Value = value;
    }

    [ModelProperty("TensorType", RetentionType.Storage, SdkName = "tensorType")]
    public TensorType TensorType
    {
        get => _tensorType.Value;
        set => _tensorType.Value = value;
    }

    [ModelProperty("TensorShape", RetentionType.Storage, SdkName = "tensorShape")]
    public IList<TensorDimension> TensorShape => tensorShape;

    [ModelProperty("StaticTensorShape", RetentionType.Storage, SdkName = "staticTensorShape")]
    public IList<TensorDimension> StaticTensorShape => staticTensorShape;

    [ModelProperty("Attribute", RetentionType.Storage, SdkName = "attribute", Optional = true)]
    public AttributeIdentifier AttributeId
    {
        get => _attributeId.Value;
        set => _attributeId.Value = value;
    }

    public IAttr Attribute
    {
        get => IdentifierUtil.Resolve(AttributeId, this);
        // Assigning null stores a null identifier. Any other attribute stores its own identifier.
        set => AttributeId = value.Apply(v => v.Identifier, null as AttributeIdentifier);
    }

    public void CollectUsages(AddUsageCallback addUsage)
    {
        // The call is made whatever the stored identifier is, and it is reported under the fixed
        // label "Attribute".
        addUsage.Invoke(this, AttributeId, "Attribute");
    }
}
