/*
 * A named function call with argument expressions. Postprocess and identifier collection pass
 * through to each argument in order. Type checking is delegated to the shared FunctionChecker,
 * which resolves the function by name and checks the arguments.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Utility.TextEditor;

namespace Zenranix.Modeler.XPathConstraints
{
    public class FunctionCallExpr : Expr
    {
        private readonly string functionName;
        private readonly List<Expr> arguments;

        public FunctionCallExpr(string functionName, params Expr[] arguments)
        {
            this.functionName = functionName;
            // The params array is copied into a list. Arguments exposes that same list, so callers
            // can change it in place.
            this.arguments = arguments.ToList();
        }

        public string FunctionName => functionName;

        public List<Expr> Arguments => arguments;

        internal override void Postprocess(IXPathConstraintContext context)
        {
            foreach (Expr arg in arguments)
            {
                arg.Postprocess(context);
            }
        }

        internal override void CollectIdentifiers(List<Identifier> identifiers)
        {
            foreach (Expr arg in arguments)
            {
                arg.CollectIdentifiers(identifiers);
            }
        }

        internal override IEnumerable<Expr> GetChildren()
        {
            return arguments;
        }

        public override DataType Check(IXPathConstraintContext context, ErrorCollection errors)
        {
            FunctionChecker<IXPathConstraintContext, Expr> checker = new FunctionChecker<IXPathConstraintContext, Expr>();
            // A new checker is created for every call; resolving the function name and checking
            // argument types both happen inside it.
            return checker.Check(context, functionName, arguments, Range, errors);
        }

        public override TResult Accept<TResult>(IExprVisitor<TResult> visitor)
        {
            // Double dispatch: selects the visitor's FunctionCallExpr overload.
            return visitor.Visit(this);
        }

    }
}
