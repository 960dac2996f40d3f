/*
 * A completion state that carries only a scope besides the base query context.
 */
namespace Zenranix.Modeler.Oql.AutoCompletion;

public class ScopeState : AutoCompletionState
{
    public OqlScope Scope { get; }

    internal ScopeState(OqlQueryContext context, OqlScope scope) : base(context)
    {
        Scope = scope;
    }
}
