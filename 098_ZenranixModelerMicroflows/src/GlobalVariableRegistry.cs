/*
 * Service that collects factory delegates, each producing a Variable for a given project, and
 * hands them out as the global variables of that project.
 */
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Core;


namespace Zenranix.Modeler.Microflows
{
    [Service]
    public class GlobalVariableRegistry : PluginBase<GlobalVariableRegistry>, IGlobalVariablesProvider
    {
        readonly List<System.Func<IProject, Variable>> globalVariables = new List<System.Func<IProject, Variable>>();

        public void Add(System.Func<IProject, Variable> getVariable)
        {
            globalVariables.Add(getVariable);
        }

        public IEnumerable<Variable> GetGlobalVariables(IProject project)
        {
            // Select is deferred, so every factory runs again each time the result is enumerated,
            // in the order the factories were added.
            return globalVariables.Select(f => f(project));
        }
    }
}
