/*
 * Collects factory functions that each build a Variable from a project, and evaluates all of them
 * against a given project on request.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows
{
    [Service]
    public class GlobalVariableRegistry : PluginBase<GlobalVariableRegistry>
    {
        private readonly List<System.Func<IProject, Variable>> globalVariables = new List<System.Func<IProject, Variable>>();

        public void Add(System.Func<IProject, Variable> getVariable)
        {
            globalVariables.Add(getVariable);
        }

        public IEnumerable<Variable> GetGlobalVariables(IProject project)
        {
            // The Select is deferred, so each enumeration calls every registered factory again
            // with the project.
            return globalVariables.Select(f => f(project));
        }
    }
}
