using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Microflows.Refactoring;

/// <summary>
/// Holds information regarding the target of an Extract Parameter request.
/// </summary>
/// <param name="VariableName">Name of variable to extract regarding the request</param>
/// <param name="Location">Location of the reference to variable to extract regarding the request</param>
public record ExtractParameterInfo(string VariableName, Location Location)
{
}
