/*
 * Offers the boolean literals `true` and `false` as default argument choices.
 */
using System.Collections.Generic;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.JavaActions
{
	internal class BooleanParameterValueView : PrimitiveParameterValueView
	{
		public BooleanParameterValueView(BasicParameterType parameterType, BasicJavaActionParameterValue parameterValue) : base(parameterType, parameterValue)
		{
		}

	    protected override IEnumerable<ParameterValueWrapper> GetDefaultValues(JavaActionCallAction callAction)
		{
			yield return new ParameterValueWrapper(MicroflowExpression.FromString("true"), "true");
			yield return new ParameterValueWrapper(MicroflowExpression.FromString("false"), "false");
		}
	}
}
