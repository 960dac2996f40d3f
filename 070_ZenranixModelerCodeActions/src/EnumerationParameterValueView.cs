/*
 * Value view for enumeration parameters that adds one choice per value of the chosen enumeration,
 * captioned with the value's name and holding its expression string.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Microflows.Actions;
using Zenranix.Modeler.CodeActions.CallActions;
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.CodeActions
{
	internal class EnumerationParameterValueView : BasicParameterValueView
	{
		public EnumerationParameterValueView(BasicParameterType parameterType, BasicCodeActionParameterValue parameterValue)
			: base(parameterType, parameterValue)
		{
		}

		protected override IEnumerable<ParameterValueWrapper> GetDefaultValues(IMicroflowAction callAction)
		{
			// When the id does not resolve, such as while it is still the placeholder, no values
			// are added and the base choices remain.
			return (IdentifierUtil.Resolve(((EnumerationType) ParameterType.GetMxType()).EnumerationId, callAction)?.Values ?? Enumerable.Empty<IEnumerationValue>()).Select(v => new ParameterValueWrapper(MicroflowExpression.FromString(v.ToExpressionString()), v.Name));
		}
	}
}
