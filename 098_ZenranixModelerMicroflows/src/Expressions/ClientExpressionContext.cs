/*
 * Holds a hidden, valueless command-line option and an expression context for client-side
 * expressions. The context permits long paths, flags constants the client cannot see, and draws
 * its functions from a single library that all instances share.
 */
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using System.Collections.Generic;
using System;

namespace Zenranix.Modeler.Microflows.Expressions
{
    /// <summary>
    /// A switch with no value that is marked hidden.
    /// </summary>
    [Service]
    public class EnableAutoCompletionTypesOption : IOptionDefinition
    {
        public string Name => "enable-auto-completion-types";
        public string Description => "Enable showing types in the auto completion list";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }

    public class ClientExpressionContext : ExpressionContext
    {
        /// <summary>
        /// Both constructors only forward to the base: this one with accepted result types, the
        /// other with a custom type check.
        /// </summary>
        public ClientExpressionContext(IHasContext container, IEnumerable<Variable> variables, params DataType[] expectedTypes) : base(container, variables, expectedTypes)
        {
        }

        public ClientExpressionContext(IHasContext container, IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc) : base(container, variables, checkTypeFunc)
        {
        }

        public override bool AllowLongPaths
        {
            get
            {
                // Long paths are allowed for every instance, with no condition.
                return true;
            }
        }

        public override Option<ProblemDescription> ValidateConstantUsage(IConstant constant)
        {
            // A constant the client cannot see yields a CE0054 problem that names its identifier;
            // any other constant passes.
            if (!constant.ExposedToClient)
            {
                return Option.Some(ProblemDescriptions.CE0054__CONSTANT_IS_NOT_EXPOSED_TO_CLIENT(constant.Identifier.ToString()));
            }

            return Option.None;
        }

        public override IDictionary<string, IFunctionDefinition<Expr>> Functions
        {
            get
            {
                // Each read calls GetFunctions on the one static library.
                return functionLibrary.GetFunctions();
            }
        }

        private static readonly ClientFunctionLibrary functionLibrary = new ClientFunctionLibrary();
    }
}
