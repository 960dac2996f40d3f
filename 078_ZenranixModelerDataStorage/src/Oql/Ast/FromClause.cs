/*
 * Holds the leading FROM source and the ordered list of joins after it. PostProcess resolves the
 * sources so that each join sees only the sources to its left. AddToScope publishes every source's
 * alias and columns into a given scope. CheckForErrors reports repeated join aliases before
 * checking each element.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class FromClause : OqlAstNode
	{
		private readonly FromElement element;
		private readonly List<JoinElement> joins;

		internal FromClause(FromElement element)
		{
			this.element = element;

			joins = new List<JoinElement>();
		}

		internal FromElement Element
		{
			get { return element; }
		}

		internal List<JoinElement> Joins
		{
			get { return joins; }
		}

		internal void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			element.PostProcess(context, scope);

			// Working on a copy leaves the caller's scope unchanged by this method.
			OqlScope joinScope = scope.GetCopy();
			FromElement rightElement = element;
			foreach(JoinElement join in joins)
			{
				// Before each join, the source to its left is added to the running scope, so the
				// Nth join sees the main element and the first N-1 joined sources. Example: in
				// FROM a JOIN b JOIN c, the join to b is resolved with a visible, and the join to
				// c with a and b.
				rightElement.AddToScope(context, joinScope);

				// Each join gets its own copy, so anything it defines while resolving does not
				// leak into the running scope used by later joins.
				OqlScope scopeForJoin = joinScope.GetCopy();
				join.PostProcess(context, scopeForJoin);
				rightElement = join.FromElement;
			}
		}

		internal void AddToScope(IHasContext context, OqlScope oqlScope)
		{
			element.AddToScope(context, oqlScope);
			foreach(JoinElement join in joins)
			{
				join.FromElement.AddToScope(context, oqlScope);
			}
		}

		internal void CollectIdentifiers(List<Identifier> identifiers)
		{
			element.CollectIdentifiers(identifiers);

			foreach(JoinElement join in joins)
			{
				join.CollectIdentifiers(identifiers);
			}
		}

		internal void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			List<string> aliases = new List<string>();
			aliases.Add(element.Alias);
			foreach(JoinElement join in joins)
			{
				// A join with no alias is never reported. The main element's alias is seeded
				// first, so a join reusing it is reported as a duplicate.
				if(join.FromElement.Alias != null && aliases.Contains(join.FromElement.Alias))
				{
					errors.LegacyAddError("Duplicate alias '" + join.FromElement.Alias + "'.", join.FromElement.AliasRange);
				}
				else
				{
					aliases.Add(join.FromElement.Alias);
				}
			}

			element.CheckForErrors(context, errors);
			foreach(JoinElement join in joins)
			{
				join.CheckForErrors(context, errors);
			}
		}

		internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			// Only join conditions are walked here; the main element contributes no columns.
			foreach(JoinElement join in joins)
			{
				join.CollectReferredColumns(columns, inAggregate);
			}
		}
	}
}
