/*
 * Expression context for microflows. It holds variables keyed by name, the expected result types
 * and a settable depth. It checks types, constant usage and member access, and reports each result
 * as an Option of ProblemDescription.
 */
using System.Collections.Generic;
using Antlr4.Runtime;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Expressions.Ast;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Expressions;

public interface IMicroflowExpressionContext : IExpressionContext<Expr>, IHasContext {
    bool AllowLongPaths {
        get;
    }
    bool AllowMemberAccess(Variable variable);

    Option<ProblemDescription> ValidateConstantUsage(IConstant constant);

    /// <summary>
    /// Keys are strings, so each variable name maps to at most one Variable.
    /// </summary>
    IDictionary<string, Variable> Variables {
        get;
    }
    int Depth {
        get; set;
    }

    Option<ProblemDescription> CheckType(DataType actualType);
    IList<DataType> ExpectedTypes { get; }
}
