/*
 * Extension helpers over a microflow expression context's Variables dictionary: all its values, or
 * the entry for one name through GetOrDefault.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public static class MicroflowExpressionContextUtil
	{
		public static IEnumerable<Variable> GetVariables(this IMicroflowExpressionContext context)
		{
			return context.Variables.Values;
		}

		public static Variable FindVariable(this IMicroflowExpressionContext context, string name)
		{
			return context.Variables.GetOrDefault(name);
		}
	}
}
