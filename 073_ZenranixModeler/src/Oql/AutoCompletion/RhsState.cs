/*
 * A completion state that carries a scope and the left operand expression alongside the base query
 * context.
 */
using Zenranix.Modeler.Oql.Ast;

namespace Zenranix.Modeler.Oql.AutoCompletion;

public class RhsState : AutoCompletionState
{
    public OqlScope Scope { get; }
    public Expr Lhs { get; }

    internal RhsState(OqlQueryContext context, OqlScope scope, Expr lhs) : base(context)
    {
        Scope = scope;
        Lhs = lhs;
    }
}
