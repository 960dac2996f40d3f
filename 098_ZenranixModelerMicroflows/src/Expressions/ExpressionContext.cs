/*
 * Holds the state a microflow expression is checked against: the variables in scope keyed by name,
 * the types the expression may produce, and the container that supplies the project. Subclasses
 * supply the function table, the long-path permission and the rules for constants. CheckType
 * routes each actual type through one function chosen at construction. That function is either one
 * the caller passes in or the default, which compares the type against ExpectedTypes. Two
 * extension methods read the variable table through the interface.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Constants;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public abstract class ExpressionContext : IMicroflowExpressionContext
	{
		private readonly IHasContext container;
		private readonly Dictionary<string, Variable> variables;

		/// <summary>
		/// Chosen once per instance; CheckType delegates every call to it.
		/// </summary>
		private readonly Func<DataType, Option<ProblemDescription>> checkTypeFunc;

		public abstract IDictionary<string, IFunctionDefinition<Expr>> Functions { get; }

		public abstract bool AllowLongPaths { get; }

		/// <summary>
		/// DataType.Unknown binds to the params overload, so ExpectedTypes holds that single type,
		/// with no container and no variables.
		/// </summary>
		protected ExpressionContext()
			: this(null, null, DataType.Unknown)
		{
		}

		protected ExpressionContext(IHasContext container, IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc)
			: this(container, variables, Array.Empty<DataType>())
		{
			// Runs after the chained constructor has set the default, replacing it with the
			// caller's function; ExpectedTypes is empty on this path, so a null argument leaves a
			// check that reports nothing.
			this.checkTypeFunc = checkTypeFunc ?? CheckTypeAgainstExpectedTypes;
		}

		protected ExpressionContext(IHasContext container, IEnumerable<Variable> variables, params DataType[] expectedTypes)
		{
			this.variables = new Dictionary<string, Variable>();
			ExpectedTypes = new List<DataType>(expectedTypes);
			this.checkTypeFunc = CheckTypeAgainstExpectedTypes;

			this.container = container;
			if (variables != null)
			{
				foreach (Variable variable in variables)
				{
					AddVariable(variable);
				}
			}
		}

		public virtual bool AllowMemberAccess(Variable variable)
		{
			return true;
		}

		public abstract Option<ProblemDescription> ValidateConstantUsage(IConstant constant);

		public int Depth { get; set; }

		public IDictionary<string, Variable> Variables
		{
			get { return variables; }
		}

		public IList<DataType> ExpectedTypes { get; }

		private void AddVariable(Variable variable)
		{
			// When the input holds a name twice, the first variable added is kept and later ones
			// are ignored.
			if (!variables.ContainsKey(variable.Name))
				variables.Add(variable.Name, variable);
		}

		public Zenranix.Modeler.Core.IProject GetProject()
		{
			// Delegates to the container given at construction.
			return container.GetProject();
		}

		public Option<ProblemDescription> CheckType(DataType actualType)
		{
			return this.checkTypeFunc(actualType);
		}

		private Option<ProblemDescription> CheckTypeAgainstExpectedTypes(DataType actualType)
		{
			// An empty expected-type list means any actual type is accepted.
			if (!this.ExpectedTypes.Any())
				return Option.None;

			if (!this.ExpectedTypes.Any(et => actualType.CanBeUsedAs(this, et)))
			{
				// Lists every expected type, e.g. two expected types become their ToString(true)
				// texts joined as "A or B".
				string expectedType = string.Join(" or ", this.ExpectedTypes.Select(et => et.ToString(true)));
				return ProblemDescriptions.CE0844__MICROFLOW_EXPRESSION_OF_TYPE_ACTUALTYPE_BUT_SHOULD_BE_OF_TYPE_TYPES(actualType.ToString(), expectedType);
			}

			return Option.None;
		}
	}

	public static class MicroflowExpressionContextUtil
	{
		public static IEnumerable<Variable> GetVariables(this IMicroflowExpressionContext context)
		{
			return context.Variables.Values;
		}

		public static Variable FindVariable(this IMicroflowExpressionContext context, string name)
		{
			return context.Variables.GetOrDefault(name);
		}
	}
}
