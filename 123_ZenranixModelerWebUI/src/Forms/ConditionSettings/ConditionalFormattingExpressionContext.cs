/*
 * Builds the client expression context for conditional settings, offering a currentObject variable
 * typed as the condition entity when one can be found.
 */
namespace Zenranix.Modeler.WebUI.Forms.ConditionSettings
{
	using System.Collections.Generic;

	using Zenranix.Modeler.Common;
	using Zenranix.Modeler.Microflows;
	using Zenranix.Modeler.Microflows.Expressions;

	internal class ConditionalFormattingExpressionContext : ClientExpressionContext
	{
		public ConditionalFormattingExpressionContext(IConditionalSettings conditionalSettings) : base(
			conditionalSettings, true,
			GetVariables(conditionalSettings))
		{
		}

		private static IEnumerable<Variable> GetVariables(IConditionalSettings conditionalSettings)
		{
			var entity = conditionalSettings.Container.FindConditionEntity();
			// Without a condition entity the context gets no variables at all, so expressions
			// cannot refer to currentObject.
			if (entity == null)
			{
				return new List<Variable>();
			}

			return new List<Variable>
			{
				new Variable(null, "currentObject", DataType.Object(entity), true)
			};
		}
	}
}
