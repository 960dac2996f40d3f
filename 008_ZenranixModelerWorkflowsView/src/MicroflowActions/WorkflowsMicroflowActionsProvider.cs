/*
 * Supplies four workflow microflow action types, each a factory that builds the action from its
 * ActionActivity, all filed under one "Workflow activities" category with weight 7.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Workflows.MicroflowActions;

namespace Zenranix.Modeler.Workflows.View.MicroflowActions
{
    [Service]
    public class WorkflowsMicroflowActionsProvider : MicroflowActionProvider
    {
        /// <summary>
        /// Both CreateTypes and CreateCategories use this name, which links the types to the
        /// category.
        /// </summary>
        const string CATEGORY_NAME = "Workflow activities";

        protected override IList<IMicroflowActionType> CreateTypes()
        {
            return new IMicroflowActionType[]
            {
                CreateAction(activity => new WorkflowCallAction(activity)),
                CreateAction(activity => new OpenUserTaskAction(activity)),
                CreateAction(activity => new OpenWorkflowAction(activity)),
                CreateAction(activity => new SetTaskOutcomeAction(activity)),
            };
        }

        protected override IList<IMicroflowActionCategory> CreateCategories()
        {
            return new IMicroflowActionCategory[]
            {
                new MicroflowActionCategory(CATEGORY_NAME, 7f),
            };
        }

        /// <summary>
        /// Wraps a factory in a MicroflowActionType whose description comes from T and whose
        /// category is the shared constant, so each entry in CreateTypes needs only its constructor
        /// call.
        /// </summary>
        private static MicroflowActionType<T> CreateAction<T>(System.Func<ActionActivity, T> createAction) where T : MicroflowAction
        {
            return new MicroflowActionType<T>(Description.Type(typeof(T)), CATEGORY_NAME, createAction);
        }
    }
}
