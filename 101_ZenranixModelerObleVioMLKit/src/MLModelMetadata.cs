/*
 * One name/value metadata entry of an ML mapping document, held in the document's MlModelMetadata
 * list. Both fields start from the DEFAULT_NAME and DEFAULT_VALUE constants and are read and
 * written through UndoAware holders owned by this entry.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Extensibility;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit;

[ModelClass("MLMappings", "MLModelMetadata", SdkName = "MLMappings$MLModelMetadata")]
public sealed class MLModelMetadata : DocumentObject<MLMappingDocument>, INamedDocumentObject
{
    public const string DEFAULT_NAME = "";
    public const string DEFAULT_VALUE = "";

    private readonly Zenranix.Modeler.Utility.UndoAware<string> _name;
    private readonly Zenranix.Modeler.Utility.UndoAware<string> _value;

    public MLModelMetadata(MLMappingDocument container) : base(container)
    {
        _name = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_NAME);
        _value = new Zenranix.Modeler.Utility.UndoAware<string>(this, DEFAULT_VALUE);
    }

    /// <summary>
    /// Kept as set by the caller; nothing here checks it for uniqueness among the document's
    /// entries.
    /// </summary>
    [ModelProperty("Name", RetentionType.Required, SdkName = "name")]
    public string Name
    {
        get => _name.Value;
        set => _name.Value = value;
    }

    [ModelProperty("Value", RetentionType.Required, SdkName = "value")]
    public string Value
    {
        get => _value.Value;
        set => _value.Value = value;
    }
}
