/*
 * Value view for object and list parameters that offers only the choices its base class gathers.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.CodeActions.CallActions;

namespace Zenranix.Modeler.CodeActions
{
	internal class ObjectOrListParameterValueView : BasicParameterValueView
	{
		public ObjectOrListParameterValueView(BasicParameterType parameterType, BasicCodeActionParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
		}
	}
}
