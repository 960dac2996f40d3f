/*
 * Value view for non-Boolean primitive parameters; it adds nothing to BasicParameterValueView.
 */
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
	internal class PrimitiveParameterValueView : BasicParameterValueView
	{
		public PrimitiveParameterValueView(BasicParameterType parameterType, BasicJavaActionParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
		}
	}
}
