/*
 * Nanoflow call form: only a nanoflow selector, with no Task Queue option.
 */
using System.Collections.Generic;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Actions
{
    public class NanoflowCallActionForm : FlowCallActionForm<NanoflowCall, Nanoflow>
    {
        public NanoflowCallActionForm(NanoflowCallAction action, IList<Variable> scopeVariables)
            : base(action, scopeVariables)
        {
        }

        protected override void CreateFlowSpecificControls(IGroup mainGroup, IGroup actionGrp)
        {
            // The selector reads the resolved target's identifier, so it shows nothing while
            // TargetFlow is null. Choosing a nanoflow stores its id and refreshes the parameter
            // mappings.
            actionGrp.AddIdentifierSelector<NanoflowIdentifier, Nanoflow>(Element, "Nanoflow", current => CommonSelectors.SelectNanoflow(Element, current))
                .Get(() => Element.FlowCall.TargetFlow?.Identifier)
                .Set(v =>
                {
                    Element.FlowCall.NanoflowId = v;
                    actionParameterMappingUpdater.Update<NanoflowCall, Nanoflow>(Element.FlowCall);
                });
        }
    }
}
