/*
 * Context for checking a microflow expression. It holds the known variables by name, the expected
 * result types and a nesting depth, and it checks constants and actual types, each check returning
 * an optional problem.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Expressions
{
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;

    public interface IMicroflowExpressionContext : IExpressionContext<Expr>, IHasContext
    {
        bool AllowLongPaths { get; }
        Option<ProblemDescription> ValidateConstantUsage(IConstant constant);
        IDictionary<string, Variable> Variables { get; }
        /// <summary>
        /// Depth is the only settable member of this interface.
        /// </summary>
        int Depth { get; set; }
        Option<ProblemDescription> CheckType(DataType actualType);
        IList<DataType> ExpectedTypes { get; }
    }
}
