/*
 * Describes a microflow action that calls a Java action named by qualified name. Arguments go
 * through a list of parameter mappings, and the result can be kept in a named output variable.
 */
namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows;

using System.Collections.Generic;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.JavaActions;

public interface IJavaActionCallAction : IMicroflowAction, IElement, IStructure
{
    IQualifiedName<IJavaAction> JavaAction { get; set; }
    /// <summary>
    /// The list is read-only; change mappings only through AddParameterMapping and
    /// RemoveParameterMapping.
    /// </summary>
    IReadOnlyList<IJavaActionParameterMapping> GetParameterMappings();
    void RemoveParameterMapping(IJavaActionParameterMapping javaActionParameterMapping);
    void AddParameterMapping(IJavaActionParameterMapping javaActionParameterMapping);
    bool UseReturnVariable { get; set; }
    string OutputVariableName { get; set; }
}
