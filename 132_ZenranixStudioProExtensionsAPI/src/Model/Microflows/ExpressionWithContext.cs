using Zenranix.StudioPro.ExtensionsAPI.Model.MicroflowExpressions;

namespace Zenranix.StudioPro.ExtensionsAPI.Model.Microflows
{
    /// <summary>
    /// Represent a simple expression with a context that that expression is contained in.
    /// </summary>
    /// <param name="MicroflowExpression">The microflow expression</param>
    /// <param name="Context">The context for the expression</param>
    public sealed record ExpressionWithContext(
        IMicroflowExpression MicroflowExpression,
        IMicroflowExpressionContext Context
    );
}
