/*
 * Meets the global-variables provider interface by forwarding each request to the shared registry
 * instance's registered factories.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;

namespace Zenranix.Modeler.Microflows
{
    class GlobalVariablesProvider : IGlobalVariablesProvider
    {
        public IEnumerable<Variable> GetGlobalVariables(IProject project)
        {
            return GlobalVariableRegistry.Instance.GetGlobalVariables(project);
        }
    }
}
