using Zenranix.Modeler.Utility;
namespace Zenranix.Modeler.Microflows.MicroflowBaseConverter;
/// <summary>
/// Every converter is registered so the factory can select one for a given source.
/// </summary>
[RegisterAll]
public interface IConverter {
    /// <summary>
    /// The name of the target microflow base (microflow, nanoflow, rule)
    /// This name is used in the context menu to name the conversion e.g. Convert to Nanoflow
    /// </summary>
    string GetTargetName();
}
