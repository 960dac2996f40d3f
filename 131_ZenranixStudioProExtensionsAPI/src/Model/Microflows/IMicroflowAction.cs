/*
 * Common contract for every action placed in a microflow.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DataTypes;

[CodeGeneration(ExcludeInherited = true, ExcludeProperties = [
	"errorHandlingType",
])]
public interface IMicroflowAction : IElement, IStructure
{
    /// <summary>
    /// Returns the variables in scope at this action, each as a name and data type.
    /// </summary>
    IReadOnlyList<IVariable> CalculateScopeVariables();

    /// <summary>
    /// Builds an expression context for this action; expectedTypes is a params array, so it may be
    /// empty.
    /// </summary>
    IMicroflowExpressionContext CreateExpressionContext(params DataType[] expectedTypes);

    /// <summary>
    /// Returns the microflow this action belongs to.
    /// </summary>
    IMicroflow GetMicroflow();
}
