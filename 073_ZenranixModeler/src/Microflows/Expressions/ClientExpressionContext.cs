/*
 * Provides the expression context for client-side expressions. It takes its functions from one
 * shared ClientFunctionLibrary, permits long paths, and accepts only constants that are exposed to
 * the client. Both constructors pass straight to ExpressionContext: one checks results against the
 * expected types, the other uses the given check function.
 */
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public class ClientExpressionContext : ExpressionContext
    {
        /// <summary>
        /// The library is static, so all instances share it, and Functions asks it for the
        /// dictionary on each access.
        /// </summary>
        private static readonly ClientFunctionLibrary functionLibrary = new ClientFunctionLibrary();

        public ClientExpressionContext(IHasContext container, IEnumerable<Variable> variables, params DataType[] expectedTypes)
            : base(container, variables, expectedTypes)
        {
        }

        public ClientExpressionContext(IHasContext container, IEnumerable<Variable> variables, System.Func<DataType, Option<ProblemDescription>> checkTypeFunc)
            : base(container, variables, checkTypeFunc)
        {
        }

        public override bool AllowLongPaths => true;

        /// <summary>
        /// A constant that is not exposed to the client yields CE0054 with the constant's
        /// identifier; an exposed constant yields no problem.
        /// </summary>
        public override Option<ProblemDescription> ValidateConstantUsage(IConstant constant) =>
            constant.ExposedToClient
                ? Option.None
                : Option.Some(ProblemDescriptions.CE0054__CONSTANT_IS_NOT_EXPOSED_TO_CLIENT(constant.Identifier.ToString()));

        public override IDictionary<string, IFunctionDefinition<Expr>> Functions => functionLibrary.GetFunctions();
    }
}
