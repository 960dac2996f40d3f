/*
 * Defines enumeration parameters. Each new one wraps an `EnumerationType` that starts with
 * `MxTypeUtil.DefaultEnumerationId`, and it supplies the enumeration views.
 */
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
	internal class EnumerationParameterTypeDefinition : BasicParameterTypeDefinition<EnumerationType>
	{
		protected override EnumerationType CreateType()
		{
			return new EnumerationType(null, MxTypeUtil.DefaultEnumerationId);
		}

		protected override IParameterTypeView CreateTypeViewInternal(BasicParameterType parameterType)
		{
			return new EnumerationParameterTypeView(parameterType);
		}

		protected override IParameterValueView CreateValueViewInternal(BasicParameterType parameterType, BasicJavaActionParameterValue parameterValue)
		{
			return new EnumerationParameterValueView(parameterType, parameterValue);
		}
	}
}
