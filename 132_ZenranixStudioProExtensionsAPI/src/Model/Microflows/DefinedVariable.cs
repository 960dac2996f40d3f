using System;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
    /// <summary>
    /// Represents information about the defined microflow variable, including how to get and change its name in the underlying model.
    /// </summary>
    /// <param name="GetVariableName">Function to get a parameter name from the model</param>
    /// <param name="SetVariableName">Function to set a parameter name in the underlying model.</param>
    /// <param name="DataType">The data type of the microflow parameter/variable</param>
    public sealed record DefinedVariable(
        Func<string> GetVariableName,
        Action<string> SetVariableName,
        DataType DataType
    );
}
