using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.Microflows.Actions;

/// <summary>
/// The mappings a document call gets for its callee's current parameters (written from Update's callers, as
/// the flow call's updater in 073 makes them): each parameter keeps the argument of the mapping of the same
/// name; a parameter without one gets the single variable in scope that fits its type, else no argument.
/// </summary>
public partial class CallActionParameterMappingUpdater
{
    private static IEnumerable<IParameterMapping> GetUpdatedParameterMappings(IDocumentCall documentCall)
    {
        var updatedParameterMappings = new List<IParameterMapping>();
        // A call without a callee ends up with no mappings.
        if (documentCall.Callee == null)
            return updatedParameterMappings;

        foreach (var parameter in documentCall.Callee.GetParameters())
        {
            var currentArgument = documentCall.ParameterMappings.FirstOrDefault(m => m.ParameterId.Name == parameter.Name)?.Argument;
            if (currentArgument == null)
            {
                var scopeVariables = documentCall.FindContaining<MicroflowAction>()?.ScopeVariables
                    .Where(variable => variable.DataType.CanBeUsedAs(documentCall, parameter.Type))
                    .ToList();
                if (scopeVariables?.Count == 1)
                    currentArgument = MicroflowExpression.FromString("$" + scopeVariables[0].Name);
            }
            updatedParameterMappings.Add(documentCall.CreateParameterMapping(parameter.Name, currentArgument));
        }
        return updatedParameterMappings;
    }
}
