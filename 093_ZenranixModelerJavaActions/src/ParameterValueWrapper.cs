/*
 * Pairs a microflow expression with the caption shown for it; both are fixed at construction.
 */
using Zenranix.Modeler.Microflows.Expressions;

namespace Zenranix.Modeler.JavaActions
{
	internal class ParameterValueWrapper
	{
		public MicroflowExpression Value { get; }

		public string Caption { get; }

		public ParameterValueWrapper(MicroflowExpression value, string caption)
		{
			Value = value;
			Caption = caption;
		}
	}
}
