/*
 * Definition for string template parameters. It creates the StringTemplateParameterType for a
 * parameter container and pairs it with its type view and with a value view for the
 * StringTemplateParameterValue.
 */
using Zenranix.Modeler.CodeActions;
using Zenranix.Modeler.CodeActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
    internal class StringTemplateParameterTypeDefinition : DefaultParameterTypeDefinition<StringTemplateParameterType, StringTemplateParameterValue>
    {
        protected override StringTemplateParameterType CreateParameterTypeInternal(ICodeActionParameter container)
        {
            return new StringTemplateParameterType(container);
        }

        protected override IParameterTypeView CreateTypeViewInternal(StringTemplateParameterType parameterType)
        {
            return new StringTemplateParameterTypeView(parameterType);
        }

        protected override IParameterValueView CreateValueViewInternal(StringTemplateParameterType parameterType, StringTemplateParameterValue parameterValue)
        {
            return new StringTemplateParameterValueView(parameterType, parameterValue);
        }
    }
}
