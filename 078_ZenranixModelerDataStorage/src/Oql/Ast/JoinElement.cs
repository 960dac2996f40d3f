/*
 * Represents one join: a join type, the joined source and an optional ON condition. PostProcess
 * resolves the source in the given scope. It then resolves the condition in a copy of that scope
 * to which the joined source has been added, so the condition can name both sides without altering
 * the caller's scope.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class JoinElement : OqlAstNode
	{
		private readonly JoinType type;
		private readonly FromElement fromElement;
		private Expr condition;

		internal JoinElement(JoinType type, FromElement fromElement)
		{
			this.type = type;
			this.fromElement = fromElement;

			condition = null;
		}

		internal JoinType Type
		{
			get { return type; }
		}

		internal FromElement FromElement
		{
			get { return fromElement; }
		}

		internal Expr Condition
		{
			get { return condition; }
			set { condition = value; }
		}

		internal void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			fromElement.PostProcess(context, scope);
			if(condition != null)
			{
				OqlScope scopeCopy = scope.GetCopy();
				fromElement.AddToScope(context, scopeCopy);
				condition.PostProcess(context, scopeCopy);
			}
		}

		internal void CollectIdentifiers(List<Identifier> identifiers)
		{
			fromElement.CollectIdentifiers(identifiers);
			if(condition != null)
			{
				condition.CollectIdentifiers(identifiers);
			}
		}

		internal void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			fromElement.CheckForErrors(context, errors);
			// A join without a condition has only its source checked.
			if(condition != null)
			{
				condition.CheckForErrors(context, errors);
			}
		}

		internal void CollectReferredColumns(List<ColumnInfo> columns, bool inAggregate)
		{
			// Only the condition contributes columns; the joined source adds none.
			if(condition != null)
			{
				condition.CollectReferredColumns(columns, inAggregate);
			}
		}
	}
}
