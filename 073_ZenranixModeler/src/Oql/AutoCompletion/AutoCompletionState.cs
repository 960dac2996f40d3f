/*
 * Describes where in a query completion was requested, with each state carrying the
 * OqlQueryContext held by the abstract base. States with no extra data (cast target, date part and
 * empty) are told apart by type alone. Others add a scope, a path identifier and a flag for being
 * inside a FROM clause.
 */
namespace Zenranix.Modeler.Oql.AutoCompletion;

public abstract class AutoCompletionState(OqlQueryContext context)
{
    public OqlQueryContext Context { get; } = context;
}

public class CastAsState(OqlQueryContext context) : AutoCompletionState(context);

public class DatePartState(OqlQueryContext context) : AutoCompletionState(context);

public class EmptyState(OqlQueryContext context) : AutoCompletionState(context);

public class FromClauseState : AutoCompletionState
{
    public OqlScope Scope { get; }

    internal FromClauseState(OqlQueryContext context, OqlScope scope) : base(context)
    {
        Scope = scope;
    }
}

public class PathIdentifierState : AutoCompletionState
{
    public Ast.PathIdentifier PathIdentifier { get; }
    public OqlScope Scope { get; }
    public bool InFromClause { get; }

    internal PathIdentifierState(Ast.PathIdentifier pathIdentifier, OqlQueryContext context, OqlScope scope, bool inFromClause) : base(context)
    {
        PathIdentifier = pathIdentifier;
        Scope = scope;
        InFromClause = inFromClause;
    }
}
