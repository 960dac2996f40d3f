namespace Zenranix.Modeler.Microflows;

/// <summary>
/// Marker interface for <see cref="MicroflowObject"></see> instances that remove variables from scope.
/// </summary>
public interface IRemovesFromScope {
    /// <summary>
    /// Name of the single variable that this object removes from scope.
    /// </summary>
    public string VariableName { get; }
}
