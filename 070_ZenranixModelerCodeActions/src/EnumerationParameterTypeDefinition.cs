/*
 * Definition for enumeration parameters. New types start with the placeholder
 * MxTypeUtil.DefaultEnumerationId. The type view asks for a real enumeration, and the value view
 * offers that enumeration's values as argument choices.
 */
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions;

namespace Zenranix.Modeler.CodeActions
{
	/// <summary>
	/// A parameter type definition for enumerations.
	/// </summary>
	public class EnumerationParameterTypeDefinition : BasicParameterTypeDefinition<EnumerationType>
	{
		/// <summary>
		/// Creates the initial empty type.
		/// </summary>
		/// <returns>The <see cref="EnumerationType"/>.</returns>
		protected override EnumerationType CreateType()
		{
			return new EnumerationType(null, MxTypeUtil.DefaultEnumerationId);
		}

		protected override IParameterTypeView CreateTypeViewInternal(BasicParameterType parameterType)
		{
			return new EnumerationParameterTypeView(parameterType);
		}

		protected override IParameterValueView CreateValueViewInternal(
			BasicParameterType parameterType,
			BasicCodeActionParameterValue parameterValue)
		{
			return new EnumerationParameterValueView(parameterType, parameterValue);
		}
	}
}
