/*
 * Supplies, as a registered service, the import mapping and export mapping parameter type
 * definitions for Java actions, creating new instances on every enumeration.
 */
using System.Collections.Generic;
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaActions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
    [Service]
    internal sealed class JavaActionsParameterTypeDefinitionProvider : IJavaActionParameterTypeDefinitionProvider
    {
        public int Weight => 100;
        public IEnumerable<IParameterTypeDefinition> GetParameterTypeDefinitions()
        {
            yield return new ImportMappingParameterTypeDefinition();
            yield return new ExportMappingParameterTypeDefinition();
        }
    }
}
