/*
 * Value view for object and list parameters; it adds nothing to BasicParameterValueView.
 */
using Zenranix.Modeler.JavaActions.CallActions;

namespace Zenranix.Modeler.JavaActions
{
	internal class ObjectOrListParameterValueView : BasicParameterValueView
	{
		public ObjectOrListParameterValueView(BasicParameterType parameterType, BasicJavaActionParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
		}
	}
}
