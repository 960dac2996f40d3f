/*
 * Value view for boolean parameters that adds the literals true and false as choices, placed after
 * "empty" and before the variables.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.CodeActions
{
	internal class BooleanParameterValueView : PrimitiveParameterValueView
	{
		public BooleanParameterValueView(BasicParameterType parameterType, BasicCodeActionParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
		}

		protected override IEnumerable<ParameterValueWrapper> GetDefaultValues(IMicroflowAction action)
		{
			// The entries are yielded afresh on each call, with true always listed before false.
			yield return new ParameterValueWrapper(MicroflowExpression.FromString("true"), "true");
			yield return new ParameterValueWrapper(MicroflowExpression.FromString("false"), "false");
		}
	}
}
