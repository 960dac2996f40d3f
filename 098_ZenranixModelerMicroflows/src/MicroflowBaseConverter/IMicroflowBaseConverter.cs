using System;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.MicroflowBaseConverter;

public interface IMicroflowBaseConverterFactory {
    /// <summary>
    /// Converts the source in place, unlike Duplicate, which keeps the source.
    /// </summary>
    void Convert(MicroflowBase source);
    void Duplicate(MicroflowBase source);
    /// <summary>
    /// Returns the converter that applies to the source type.
    /// </summary>
    IConverter GetConverter(MicroflowBase source);
}

/// <summary>
/// The source type is contravariant, so a converter for a base source type also accepts derived
/// ones.
/// </summary>
public interface IMicroflowBaseConverter<in TSource, TTarget>: IConverter where TSource : MicroflowBase where TTarget : MicroflowBase {
    /// <summary>
    /// Converts the target microflow base to the target type
    /// </summary>
    void Convert(TSource microflowBase);

    /// <summary>
    /// Duplicates the target microflow base to the target type
    /// </summary>
    void Duplicate(TSource microflowBase);

    /// <summary>
    /// When move is true the objects are moved; otherwise they are copied.
    /// </summary>
    void CopyOrMoveFlowObjects(TSource currentMicroflowBase, TTarget newMicroflowBase, bool move);

    /// <summary>
    /// Creates a new instance of the target microflow base type, based on the source microflow base type
    /// </summary>
    TTarget CreateTargetMicroflowBase(TSource microflowBase);
}
