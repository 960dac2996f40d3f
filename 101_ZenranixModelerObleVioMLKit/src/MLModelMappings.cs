/*
 * Holds the input and output entity mappings of one MLMappingDocument. Its Name is fixed to the
 * class name, so its identifier is always the document's identifier plus "MLModelMappings".
 * Assigning Input or Output re-parents the given object to this instance, which the entity
 * mappings need for their own identifiers.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.ObleVio.MLKit.MLMappings;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit;

[ModelClass("MLMappings", "MLModelMappings", SdkName = "MLMappings$MLModelMappings")]
public sealed class MLModelMappings : DocumentObject<MLMappingDocument>, IMLModelMappings
{
    /// <summary>
    /// Built on each access from the owning document's identifier, so it depends on Container being
    /// set.
    /// </summary>
    public new MLModelMappingsIdentifier Identifier => new(Container.Identifier, Name);

    Identifier IIdentifiable.Identifier => Identifier;

    public string Name { get; } = nameof(MLModelMappings);

    public MLModelMappings(MLMappingDocument container) : base(container)
    {
        _input = new Zenranix.Modeler.Utility.UndoAware<MLModelEntityMappings?>(this, null);
        _output = new Zenranix.Modeler.Utility.UndoAware<MLModelEntityMappings?>(this, null);
    }

    private readonly Zenranix.Modeler.Utility.UndoAware<MLModelEntityMappings?> _input;

    [ModelProperty("Input", RetentionType.Required, SdkName = "input", Optional = true)]
    public MLModelEntityMappings? Input
    {
        get => _input.Value;
        set
        {
            _input.Value = value;
            // Assigning null clears this side without changing the previous object's Container.
            if (value is not null)
            {
                value.Container = this;
            }
        }
    }

    private readonly Zenranix.Modeler.Utility.UndoAware<MLModelEntityMappings?> _output;

    [ModelProperty("Output", RetentionType.Required, SdkName = "output", Optional = true)]
    public MLModelEntityMappings? Output
    {
        get => _output.Value;
        set
        {
            _output.Value = value;
            if (value is not null)
            {
                value.Container = this;
            }
        }
    }
}
