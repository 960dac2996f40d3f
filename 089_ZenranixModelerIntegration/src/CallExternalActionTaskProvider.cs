/*
 * Offers a quick fix for call-external-action problems where the parameters or the return type no
 * longer match the consumed service. Both problem codes map to the same handler. That handler
 * registers one basic action. When the action runs, it looks up the CallExternalAction behind the
 * problem, does nothing if no OData service is consumed, and otherwise re-initializes the action
 * inside a document update from the project's updater.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Integration
{
    [Service]
    public class CallExternalActionTaskProvider : ProblemTaskProviderBase
    {
        public CallExternalActionTaskProvider(ICallExternalActionCreator callExternalActionCreator, IUpdaterFactory updaterFactory)
        {
            this.callExternalActionCreator = callExternalActionCreator;
            this.updaterFactory = updaterFactory;
        }

        protected override IEnumerable<(ProblemDescription, Action<IProblemInfo, ITaskRegistry>)> CreateTaskHandlers()
        {
            yield return (ProblemDescriptions.CE7252__ACTION_PARAMETERS_UNALIGNED(""), AlignParameters);
            yield return (ProblemDescriptions.CE7269__ACTION_RETURN_TYPE_UNALIGNED(""), AlignParameters);
        }

        private void AlignParameters(IProblemInfo problem, ITaskRegistry registry)
        {
            registry.RegisterBasicAction("Update parameters and return type", () =>
            {
                // The source object is resolved when the registered action runs, not when the task
                // is registered.
                var action = GetSourceObject<CallExternalAction>(problem);

                if (action.ConsumedODataService is null)
                    return;

                var project = action.GetProject();
                // Re-initializing inside UpdateDocument applies the changes to the action's
                // document as one named update.
                updaterFactory.Create(project).UpdateDocument(action.GetDocument(), "update parameters and return type",
                    () => callExternalActionCreator.Initialize(action, false, null, null));
            });
        }

        private readonly ICallExternalActionCreator callExternalActionCreator;
        private readonly IUpdaterFactory updaterFactory;
    }
}
