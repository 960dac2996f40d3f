/*
 * Builds a call action for a given JavaScript action. It creates the action in the supplied
 * activity, points it at the target, passes both to the injected parameter-mapping updater, and
 * names a result variable when the return type carries a value. The identifier must be set first,
 * because the update and the return check both reach the target through it.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.JavaScriptActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaScriptActions.CallActions
{
	[Service]
	internal class JavaScriptActionCallActionCreator : MicroflowActionCreator<JavaScriptAction, JavaScriptActionCallAction>, IJavaScriptActionCallActionCreator
	{
        private readonly IJavaScriptActionParameterMappingUpdater javaScriptActionParameterMappingUpdater;
        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public JavaScriptActionCallActionCreator(IJavaScriptActionParameterMappingUpdater javaScriptActionParameterMappingUpdater, IMicroflowVariableNameGenerator microflowVariableNameGenerator)
		{
            this.javaScriptActionParameterMappingUpdater = javaScriptActionParameterMappingUpdater;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

		public override JavaScriptActionCallAction CreateAction(ActionActivity container, JavaScriptAction javaScriptAction)
		{
			var action = new JavaScriptActionCallAction( container );

			// This must come before the update, because parameter identifiers and ReturnType
			// resolve through this value.
			action.JavaScriptActionId = javaScriptAction.Identifier;

            javaScriptActionParameterMappingUpdater.Update(action, javaScriptAction);

			// UseReturnVariable starts true, so at this point ReturnType reflects the target's own
			// return type.
			if (action.ReturnType.IsValue)
			{
				// The name is generated within the enclosing microflow, using the target's
				// ReturnName as the starting point.
				action.VariableName = microflowVariableNameGenerator.GenerateVariableName(action.GetMicroflow(), javaScriptAction.ReturnName);
			}
			
			return action;
		}
	}
}
