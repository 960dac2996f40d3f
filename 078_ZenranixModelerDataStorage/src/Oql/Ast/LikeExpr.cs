/*
 * Represents a LIKE predicate. The tested value is handled by the base predicate, and the pattern,
 * which is set after construction, must be of String kind. The pattern is dereferenced in each
 * pass, so it has to be assigned before any of them runs.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.DataStorage.Oql.Ast
{
	public class LikeExpr : PredicateExpr
	{
		private Expr pattern;

		internal LikeExpr(Expr value)
			: base(value)
		{
			pattern = null;
		}

		internal Expr Pattern
		{
			get { return pattern; }
			set { pattern = value; }
		}

		internal override void PostProcess(OqlQueryContext context, OqlScope scope)
		{
			base.PostProcess(context, scope);
			pattern.PostProcess(context, scope);
		}

		internal override void CollectIdentifiers(List<Identifier> identifiers)
		{
			base.CollectIdentifiers(identifiers);
			pattern.CollectIdentifiers(identifiers);
		}

		internal override void CheckForErrors(IHasContext context, ErrorCollection errors)
		{
			base.CheckForErrors(context, errors);
			// Uses the kind-list overload, so a pattern of Unknown or Empty type passes, and only
			// a known non-String kind is reported.
			if(!CheckType(context, pattern, DataTypeKind.String))
			{
				errors.LegacyAddError("The pattern of a like expression must be of type String.", pattern.Range);
			}
			pattern.CheckForErrors(context, errors);
		}
	}
}
