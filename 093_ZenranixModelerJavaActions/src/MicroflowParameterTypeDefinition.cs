/*
 * Definition for microflow-typed Java action parameters. It creates the
 * MicroflowJavaActionParameterType for a parameter container and pairs it with the matching type
 * view and value view.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
    internal class MicroflowParameterTypeDefinition : DefaultParameterTypeDefinition<MicroflowJavaActionParameterType, MicroflowParameterValue>
    {
        protected override MicroflowJavaActionParameterType CreateParameterTypeInternal(ICodeActionParameter container)
        {
            return new MicroflowJavaActionParameterType(container);
        }

        protected override IParameterTypeView CreateTypeViewInternal(MicroflowJavaActionParameterType parameterType)
        {
            return new MicroflowParameterTypeView(parameterType);
        }

        /// <summary>
        /// The value view gets both the parameter type and the MicroflowParameterValue it edits.
        /// </summary>
        protected override IParameterValueView CreateValueViewInternal(MicroflowJavaActionParameterType parameterType, MicroflowParameterValue parameterValue)
        {
            return new MicroflowParameterValueView(parameterType, parameterValue);
        }
    }
}
