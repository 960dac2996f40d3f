using Zenranix.StudioPro.ExtensionsAPI.Model;

namespace Zenranix.StudioPro.ExtensionsAPI.ConsistencyCheck;

/// <summary>
/// Represents an extension that checks structures of one type in the model; the IDE shows the
/// errors it returns in the Errors pane.
/// </summary>
public abstract class ConsistencyCheckExtension<TStructure> : ExtensionBase, IConsistencyCheckExtension
    where TStructure : IStructure
{
    Type IConsistencyCheckExtension.StructureType => typeof(TStructure);

    /// <summary>
    /// Structures of another type are not this extension's: they give no errors.
    /// </summary>
    IEnumerable<ConsistencyError> IConsistencyCheckExtension.CheckInternal(IStructure structure, IModel model) =>
        structure is TStructure typed ? Check(typed, model) : [];

    /// <summary>
    /// Checks one structure and returns the errors found in it (none when it is fine).
    /// </summary>
    public abstract IEnumerable<ConsistencyError> Check(TStructure structure, IModel model);
}

internal interface IConsistencyCheckExtension
{
    Type StructureType { get; }
    IEnumerable<ConsistencyError> CheckInternal(IStructure structure, IModel model);
}
