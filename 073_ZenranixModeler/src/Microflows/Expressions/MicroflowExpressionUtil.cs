namespace Zenranix.Modeler.Microflows.Expressions
{
	public static class MicroflowExpressionUtil
	{
		/// <summary>
		/// Copies by re-parsing the text, so the copy has new tokens and no context until
		/// PostProcess is called.
		/// </summary>
		public static MicroflowExpression Copy(this MicroflowExpression expression)
		{
			return MicroflowExpression.FromString(expression.ToString());
		}
	}
}
