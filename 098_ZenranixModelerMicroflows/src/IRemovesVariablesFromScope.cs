using System.Collections.Generic;

namespace Zenranix.Modeler.Microflows;

/// <summary>
/// Marker interface for <see cref="MicroflowObject"></see> instances that remove variables from scope.
/// </summary>
public interface IRemovesVariablesFromScope {
    /// <summary>
    /// Variables that this object removes from scope, for objects that remove more than one.
    /// </summary>
    public List<Variable> Variables { get; }
}
