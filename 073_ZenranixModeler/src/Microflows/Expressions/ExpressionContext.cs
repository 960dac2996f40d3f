/*
 * Holds the base context for checking microflow expressions. It stores the container used to reach
 * the project, the variables keyed by name, the expected result types, and the function that
 * judges a result type. Subclasses decide the function set, the long-path rule and which constants
 * are allowed. CheckType always delegates to the stored function, which is either the default
 * expected-type check or one supplied at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;

namespace Zenranix.Modeler.Microflows.Expressions
{
    public abstract class ExpressionContext : IMicroflowExpressionContext
    {
        private readonly IHasContext container;
        private readonly Dictionary<string, Variable> variables;
        private readonly Func<DataType, Option<ProblemDescription>> checkTypeFunc;

        public abstract IDictionary<string, IFunctionDefinition<Expr>> Functions { get; }

        public abstract bool AllowLongPaths { get; }

        public abstract Option<ProblemDescription> ValidateConstantUsage(IConstant constant);

        /// <summary>
        /// This constructor has no container and no variables, and its only expected type is
        /// DataType.Unknown.
        /// </summary>
        protected ExpressionContext()
            : this(null, null, DataType.Unknown)
        {
        }

        /// <summary>
        /// This chains to the params constructor with no expected types, so ExpectedTypes is empty.
        /// A null function falls back to the default check, which then accepts every type.
        /// </summary>
        protected ExpressionContext(IHasContext container, IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc)
            : this(container, variables)
        {
            this.checkTypeFunc = checkTypeFunc ?? CheckTypeAgainstExpectedTypes;
        }

        protected ExpressionContext(IHasContext container, IEnumerable<Variable> variables, params DataType[] expectedTypes)
        {
            this.variables = new Dictionary<string, Variable>();
            ExpectedTypes = new List<DataType>(expectedTypes);
            this.checkTypeFunc = CheckTypeAgainstExpectedTypes;
            this.container = container;
            // A null variable sequence leaves the context with no variables.
            if (variables != null)
            {
                foreach (Variable variable in variables)
                {
                    this.AddVariable(variable);
                }
            }
        }

        public int Depth { get; set; }
        public IDictionary<string, Variable> Variables => variables;
        public IList<DataType> ExpectedTypes { get; }

        private void AddVariable(Variable variable)
        {
            // The first variable added under a name wins; later variables with the same name are
            // dropped without notice.
            if (!variables.ContainsKey(variable.Name))
            {
                this.variables.Add(variable.Name, variable);
            }
        }

        public IProject GetProject()
        {
            return container.GetProject();
        }

        public Option<ProblemDescription> CheckType(DataType actualType)
        {
            return checkTypeFunc(actualType);
        }

        private Option<ProblemDescription> CheckTypeAgainstExpectedTypes(DataType actualType)
        {
            // An empty list of expected types means any actual type is accepted.
            if (!ExpectedTypes.Any())
            {
                return Option.None;
            }
            // A type passes when it can be used as any one of the expected types. Otherwise CE0844
            // is returned, listing every expected type joined with " or ".
            if (!ExpectedTypes.Any(et => actualType.CanBeUsedAs(this, et)))
            {
                var expectedTypes = string.Join(" or ", ExpectedTypes.Select(et => et.ToString(true)));
                return ProblemDescriptions.CE0844__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OF_TYPE_TYPES(actualType.ToString(), expectedTypes);
            }
            return Option.None;
        }
    }
}
