/*
 * Chooses which in-scope variables a suggestion may use. A modeler setting decides whether the
 * microflow's predefined variables are offered.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio
{
    [Service]
    internal class ScopeVariablesFilter : IScopeVariablesFilter
    {
        private readonly IModelerSettingsManager modelerSettingsManager;

        public ScopeVariablesFilter(IModelerSettingsManager modelerSettingsManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;
        }

        public IReadOnlyList<Variable> Filter(IMicroflowObject previousObject, IReadOnlyList<Variable> scopeVariables)
        {
            var microflow = previousObject.GetMicroflow();

            // Both branches return a new list. When the setting is off, Except removes the
            // predefined variables and, being a set operation, also drops duplicate entries.
            return modelerSettingsManager.Settings.ShowZenranixAssistPredefinedVariablesSuggestions
                ? scopeVariables.ToList()
                : scopeVariables.Except(microflow.PredefinedVariables).ToList();
        }
    }
}
