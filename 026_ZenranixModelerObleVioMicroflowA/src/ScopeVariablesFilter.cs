/*
 * Picks which in-scope variables to offer as suggestions based on a modeler setting. When
 * ShowZenranixAssistPredefinedVariablesSuggestions is on, every scope variable is returned.
 * Otherwise the microflow's predefined variables are removed.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.ObleVio.MicroflowAssist.MarsService.Model;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist
{
    [Service]
    internal class ScopeVariablesFilter : IScopeVariablesFilter
    {
        private readonly IModelerSettingsManager modelerSettingsManager;

        public ScopeVariablesFilter(IModelerSettingsManager modelerSettingsManager)
        {
            this.modelerSettingsManager = modelerSettingsManager;
        }

        public IReadOnlyList<Microflows.Variable> Filter(
            Microflows.IMicroflowObject previousObject,
            IReadOnlyList<Microflows.Variable> scopeVariables)
        {
            // The microflow is reached through previousObject, so that object must belong to a
            // microflow.
            var microflow = previousObject.GetMicroflow();
            return modelerSettingsManager.Settings.ShowZenranixAssistPredefinedVariablesSuggestions
                ? scopeVariables.ToList()
                : scopeVariables.Except(microflow.PredefinedVariables).ToList();
        }
    }
}
