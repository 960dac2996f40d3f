/*
 * Decides whether the XPath find query should list a constraint. With neither flag set, every
 * constraint matches. Otherwise it matches if some 'or' call has an association step under both of
 * its first two arguments, or some one-argument 'not' call has one under its argument. Only the
 * forms whose flag is on are checked.
 */
using Zenranix.Modeler.XPathConstraints;

namespace Zenranix.Modeler.Common
{
	// common/Find/FindXPaths/XPathConstraintMatcher.cs
	public class XPathConstraintMatcher
	{
		private readonly bool limitToOrOverAssociations;
		private readonly bool limitToNotAssociation;

		public XPathConstraintMatcher(bool limitToOrOverAssociations, bool limitToNotAssociation)
		{
			this.limitToOrOverAssociations = limitToOrOverAssociations;
			this.limitToNotAssociation = limitToNotAssociation;
		}

		public bool IsMatch(XPathConstraint xPathConstraint)
		{
			bool noFilters = !limitToOrOverAssociations && !limitToNotAssociation;
			if (noFilters)
			{
				return true;
			}
			var isApplicable = IsApplicable(xPathConstraint);
			return isApplicable;
		}

		private bool IsApplicable(XPathConstraint xPathConstraint)
		{
			var result = false;
			if (limitToOrOverAssociations)
			{
				xPathConstraint.ForEachExpr(expr =>
				{
					if (expr is FunctionCallExpr callExpr
						&& callExpr.FunctionName == "or"
						&& ContainsAssocationStep(callExpr.Arguments[0])
						&& ContainsAssocationStep(callExpr.Arguments[1]))
					{
						result = true;
					}
				});
			}
			// The 'not' scan runs only when the 'or' scan found nothing, since one hit is enough.
			if (result == false && limitToNotAssociation)
			{
				xPathConstraint.ForEachExpr(expr =>
				{
					if (expr is FunctionCallExpr callExpr
						&& callExpr.FunctionName == "not"
						&& callExpr.Arguments.Count == 1
						&& ContainsAssocationStep(callExpr.Arguments[0]))
					{
						result = true;
					}
				});
			}
			return result;
		}

		public static bool ContainsAssocationStep(Expr expr)
		{
			var result = false;
			// Every expression that ForEachExpr visits is checked, and any LocationPath whose path
			// is an AssociationStep sets the result.
			expr.ForEachExpr(e =>
			{
				if (e is LocationPath locationPath
					&& locationPath.Path is AssociationStep)
				{
					result = true;
				}
			});
			return result;
		}
	}
}
