/*
 * Walks every object reachable from a microflow call's start event, lets the state handler update
 * a shared stateful context, and recurses into any submicroflows that object triggers or calls.
 * Each recursive result is recorded as a dependency of the caller's context. For a microflow call
 * action, statefulness flows both ways: object arguments that are stateful in the caller pick the
 * callee parameters passed into the sub-call, and callee parameters or results found stateful mark
 * variables back in the caller.
 */
using Zenranix.Common.Util;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Export.Util;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Util;

namespace Zenranix.Modeler.WebUI.Export.MicroflowAnalysis
{
    class MicroflowAnalysisProcessor : RecursiveWorkProcessor<StatefulMicroflowCall, StatefulMicroflowContext>
    {
        protected override StatefulMicroflowContext DoProcessSafe(StatefulMicroflowCall work)
        {
            var context = new StatefulMicroflowContext(work);

            // Objects are handled one after another against the same context, so a variable marked
            // stateful by an earlier object is already visible when a later call action checks its
            // arguments.
            foreach (var microflowObject in MicroflowObjectsEnumerator.Enumerate(context.Call.Microflow.GetStartEvent()))
            {
                MicroflowObjectStateHandler.Handle(microflowObject, context);
                
                MicroflowObjectSubmicroflowDiscoverer.FindTriggered(microflowObject, context).ForEach(s => ProcessSubmicroflow(s, context));

                if (microflowObject is ActionActivity {Action: MicroflowCallAction microflowCallAction})
                {
                    HandleMicroflowCallAction(microflowCallAction, context);
                }
            }
            
            return context;
        }

        private void HandleMicroflowCallAction(MicroflowCallAction microflowCallAction, StatefulMicroflowContext context)
        {
            // Keeps callee parameters of object or list type whose argument expression returns at
            // least one variable the caller currently treats as stateful.
            var objectParameterNames = microflowCallAction.MicroflowCall.ParameterMappings
                                                          .Where(pm => pm.ParameterId.Resolve(pm).Type.IsObjectOrList)
                                                          .Where(pm => pm.Argument.FindVariablesReturned().Any(context.IsStateful))
                                                          .Select(pm => pm.ParameterId.Name);

            var newContext = context.Call.ForMicroflowWithParams(microflowCallAction.MicroflowCall.Microflow.Cast<MicroflowBase>(), objectParameterNames);
            var submicroflowContext = ProcessSubmicroflow(newContext, context);
            
            // Back-propagation: for each object or list parameter the callee marked stateful,
            // every variable referred to in its argument that is an object or list in the caller
            // becomes stateful. For example, passing $Order to a parameter the callee marked
            // stateful marks Order in the caller.
            microflowCallAction.MicroflowCall.ParameterMappings
                               .Where(pm => pm.ParameterId.Resolve(pm).Type.IsObjectOrList)
                               .Where(pm => submicroflowContext.IsStateful(pm.ParameterId.Name))
                               .SelectMany(pm => pm.Argument.GetReferredVariables())
                               .Where(refVarName => microflowCallAction.GetVariableType(refVarName).IsObjectOrList)
                               .ForEach(context.MarkStateful);

            // A stateful result only matters when the call stores it in a variable.
            if (microflowCallAction.UseReturnVariable && submicroflowContext.ResultIsStateful)
            {
                context.MarkStateful(microflowCallAction.VariableName);
            }
        }

        /// <summary>
        /// Runs the base class's Process on the sub-call and records the result as a dependency of
        /// the caller before returning it.
        /// </summary>
        private StatefulMicroflowContext ProcessSubmicroflow(StatefulMicroflowCall submicroflow, StatefulMicroflowContext context)
        {
            var result = Process(submicroflow);
            context.AddDependency(result);
            return result;
        }
    }
}
