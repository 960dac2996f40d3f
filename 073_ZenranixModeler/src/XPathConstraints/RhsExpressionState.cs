/*
 * Entity-member state that also keeps the left-hand expression Lhs, with IncludeFunctions always
 * set to true.
 */
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Parsers;

namespace Zenranix.Modeler.XPathConstraints
{
    internal class RhsExpressionState : EntityMemberState
    {
        public Expr Lhs { get; }

        public RhsExpressionState(IXPathConstraintContext context, Expr lhs) : base(context, true)
        {
            Lhs = lhs;
        }
    }
}
