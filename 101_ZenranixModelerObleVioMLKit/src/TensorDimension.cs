/*
 * Holds one undo-tracked integer size of a tensor axis, owned by a TensorMappingElement and stored
 * through the Dimension model property.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MLKit;

[ModelClass("MLMappings", "TensorDimension", SdkName = "MLMappings$TensorDimension")]
public sealed class TensorDimension : DocumentObject<TensorMappingElement>
{
    /// <summary>
    /// A new dimension holds this value until something assigns Dimension.
    /// </summary>
    public const int DEFAULT_DIMENSION = -1;

    readonly UndoAware<int> _dimension;

    /// <summary>
    /// Chains to the one-argument constructor first, so the undo-aware field exists before the
    /// Dimension setter writes to it.
    /// </summary>
    public TensorDimension(TensorMappingElement container, int dimension) : this(container)
    {
        Dimension = dimension;
    }

    public TensorDimension(TensorMappingElement container) : base(container)
    {
        _dimension = new(this, DEFAULT_DIMENSION);
    }

    [ModelProperty("Dimension", RetentionType.Storage, SdkName = "dimension")]
    public int Dimension
    {
        get => _dimension.Value;
        set => _dimension.Value = value;
    }
}
