using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Pages;

namespace Zenranix.Modeler.WebUI.Forms.Common.Expressions
{
    /// <summary>
    /// The context of an expression on a page (a flow argument, a local variable's default value,
    /// a condition): a client-side expression whose variables are the page variables in scope of
    /// the element, each under its name.
    /// </summary>
    public class PageExpressionContext : ClientExpressionContext
    {
        private readonly IReadOnlyList<PageVariable> pageVariables;

        private PageExpressionContext(IDocumentObject element, IReadOnlyList<PageVariable> pageVariables, params DataType[] expectedTypes)
            : base(element, pageVariables.Select(v => new Variable(v.Name, v.Type, false)), expectedTypes)
        {
            this.pageVariables = pageVariables;
        }

        /// <summary>
        /// The page variable behind a variable of the expression; the first of that name.
        /// </summary>
        public Option<PageVariable> FindVariable(string name)
        {
            var variable = pageVariables.FirstOrDefault(v => v.Name == name);
            return variable == null ? Option.None : Option.Some(variable);
        }

        /// <summary>
        /// For an argument of a flow call on a page: every variable in scope of the call.
        /// </summary>
        public static PageExpressionContext ForCallFlowExpression(IDocumentObject element, DataType expectedType)
        {
            return new PageExpressionContext(element, PageVariable.GetAllAvailable(element, null).ToArray(), expectedType);
        }

        /// <summary>
        /// For a local variable's default value: the variables in scope of the variable, but not
        /// the variable itself.
        /// </summary>
        public static PageExpressionContext ForLocalVariableExpression(LocalVariable variable, DataType type)
        {
            var variables = PageVariable.GetAllAvailable(variable, v => v.LocalVariableId?.Name != variable.Name).ToArray();
            return new PageExpressionContext(variable, variables, type);
        }
    }
}
