/*
 * Builds a ready-to-use Java action call for a given Java action. It sets the action id first,
 * because both the mapping update and ReturnType resolve through it. The updater then creates the
 * parameter mappings, and only a value-returning action gets a variable name.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.JavaActions.CallActions
{
    [Service]
    internal class JavaActionCallActionCreator : MicroflowActionCreator<JavaAction, JavaActionCallAction>, IJavaActionCallActionCreator
    {
        private readonly IJavaActionParameterMappingUpdater javaActionParameterMappingUpdater;

        private readonly IMicroflowVariableNameGenerator microflowVariableNameGenerator;

        public JavaActionCallActionCreator(IJavaActionParameterMappingUpdater javaActionParameterMappingUpdater, IMicroflowVariableNameGenerator microflowVariableNameGenerator)
        {
            this.javaActionParameterMappingUpdater = javaActionParameterMappingUpdater;
            this.microflowVariableNameGenerator = microflowVariableNameGenerator;
        }

        public override JavaActionCallAction CreateAction(ActionActivity container, JavaAction javaAction)
        {
            JavaActionCallAction result = new JavaActionCallAction(container);
            result.JavaActionId = javaAction.Identifier;
            javaActionParameterMappingUpdater.Update(result, javaAction);
            if (result.ReturnType.IsValue)
            {
                // The name starts from the Java action's return name, and the generator is given
                // the containing microflow.
                result.VariableName = microflowVariableNameGenerator.GenerateVariableName(result.GetMicroflow(), javaAction.ReturnName);
            }
            return result;
        }
    }
}
