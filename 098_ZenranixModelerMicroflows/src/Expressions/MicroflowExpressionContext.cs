/*
 * Concrete expression context for microflows that allows long paths, accepts every constant
 * without a problem, and otherwise forwards its constructors to ExpressionContext.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Projects;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Constants;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class MicroflowExpressionContext : ExpressionContext
	{
		/// <summary>
		/// Shared by all instances; Functions asks it for the function table on each access.
		/// </summary>
		private static readonly FunctionLibrary functionLibrary = new FunctionLibrary();

		public MicroflowExpressionContext()
		{
		}

		public MicroflowExpressionContext(IHasContext container, IEnumerable<Variable> variables, params DataType[] expectedTypes)
			: base(container, variables, expectedTypes)
		{
		}

		public MicroflowExpressionContext(IHasContext container, IEnumerable<Variable> variables, Func<DataType, Option<ProblemDescription>> checkTypeFunc)
			: base(container, variables, checkTypeFunc)
		{
		}

		public override bool AllowLongPaths => true;

		public override Option<ProblemDescription> ValidateConstantUsage(IConstant constant)
		{
			return Option.None;
		}

		public override IDictionary<string, IFunctionDefinition<Expr>> Functions => functionLibrary.GetFunctions();
	}
}
