/*
 * Supplies a set of parameter type definitions, along with an integer Weight.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.CodeActions
{
    [RegisterAll]
    public interface IParameterTypeDefinitionProvider
    {
        int Weight { get; }
        IEnumerable<IParameterTypeDefinition> GetParameterTypeDefinitions();
    }
}
