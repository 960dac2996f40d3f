/*
 * Runs the function check and then the association check over each predicate of a constraint, and
 * both add to the shared error collection; a null Predicates list adds nothing.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
	[Service]
	public class RemoteEntityXPathConstraintChecker : IXPathConstraintChecker
	{
		public void Check(XPathConstraint constraint, IXPathConstraintContext context, ErrorCollection errors)
		{
			RemoteEntitiesXPathFunctionChecker functionChecker = new RemoteEntitiesXPathFunctionChecker(context, errors);
			RemoteEntitiesXPathAssociationsChecker associationChecker = new RemoteEntitiesXPathAssociationsChecker(context, errors);
			constraint.Predicates?.ForEach(delegate(XPathPredicate predicate)
			{
				predicate.Expr.Accept(functionChecker);
				predicate.Expr.Accept(associationChecker);
			});
		}
	}
}
