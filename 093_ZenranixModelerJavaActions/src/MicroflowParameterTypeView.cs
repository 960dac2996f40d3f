/*
 * Type view for microflow parameters that adds nothing to the default view beyond fixing its
 * generic type.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
    internal class MicroflowParameterTypeView : DefaultParameterTypeView<MicroflowJavaActionParameterType>
    {
        public MicroflowParameterTypeView(MicroflowJavaActionParameterType parameterType) : base(parameterType)
        {
        }
    }
}
