/*
 * Value view for primitive parameters that adds no default choices: only none, empty, variables
 * and runtime tokens.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions.CallActions;

namespace Zenranix.Modeler.CodeActions
{
	internal class PrimitiveParameterValueView : BasicParameterValueView
	{
		public PrimitiveParameterValueView(BasicParameterType parameterType, BasicCodeActionParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
		}
	}
}
