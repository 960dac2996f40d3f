using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows;

/// <summary>
/// Represents a microflow variable declared somewhere in its body.
/// </summary>
public interface IVariable {
    /// <summary>
    /// Name by which expressions refer to this variable.
    /// </summary>
    public string Name { get; }

    public DataType DataType { get; }

    /// <summary>
    /// Whether the variable may be changed after it is declared.
    /// </summary>
    public bool AllowChanges { get; }
}

/// <summary>
/// Builds the association tree reachable from a variable within the given context.
/// </summary>
public interface IVariableAssociationWalker {
    IAssociationNode Walk(IHasContext context, IVariable var);
}

/// <summary>
/// Marker interface for elements that declare variables.
/// </summary>
public interface IVariableSource {
    /// <summary>
    /// In some cases a variable source can have a custom name, that needs to be transformed to
    /// the name of a dynamically defined variable. This should be used when the generated variable name
    /// needs to be announced.
    /// </summary>
    string? VariableName { get; set; }
    /// <summary>
    /// Data type of the variable that this source declares.
    /// </summary>
    DataType VariableDataType { get; }
}
