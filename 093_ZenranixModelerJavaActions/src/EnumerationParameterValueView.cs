/*
 * Offers the values of the parameter's enumeration as default argument choices, after resolving
 * that enumeration in the call action's context.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.JavaActions.CallActions;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.JavaActions
{
	internal class EnumerationParameterValueView : BasicParameterValueView
	{
		public EnumerationParameterValueView(BasicParameterType parameterType, BasicJavaActionParameterValue parameterValue) : base(parameterType, parameterValue)
		{
		}

	    protected override IEnumerable<ParameterValueWrapper> GetDefaultValues(JavaActionCallAction callAction)
		{
			// This is a hard cast, so the parameter's model type must be an `EnumerationType`.
			EnumerationType enumerationType = (EnumerationType)((object)base.ParameterType.GetMxType());
			IEnumeration enumeration = IdentifierUtil.Resolve<IEnumeration>(enumerationType.EnumerationId, callAction);
			// If the enumeration cannot be resolved, no defaults are offered and no exception is
			// thrown.
			IEnumerable<IEnumerationValue> values = enumeration?.Values ?? Enumerable.Empty<IEnumerationValue>();
			// Each choice uses the value's expression string as the argument and its plain name as
			// the caption.
			return Enumerable.Select(values, (IEnumerationValue v) => new ParameterValueWrapper(MicroflowExpression.FromString(v.ToExpressionString()), v.Name));
		}
	}
}
