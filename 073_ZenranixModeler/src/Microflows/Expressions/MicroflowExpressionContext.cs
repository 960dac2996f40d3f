/*
 * Expression context for microflows. It passes the container, the variables and either expected
 * types or a type-check function to ExpressionContext. It allows long paths, accepts every
 * constant and offers the functions of one shared library.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	public class MicroflowExpressionContext : ExpressionContext
	{		
		public MicroflowExpressionContext() : base()
		{			
		}

		public MicroflowExpressionContext(IHasContext container, IEnumerable<Variable> variables, params DataType[] expectedTypes) : base(container, variables, expectedTypes)
		{
			
		}

		public MicroflowExpressionContext(IHasContext container, IEnumerable<Variable> variables, System.Func<DataType, Option<ProblemDescription>> checkTypeFunc) : base(container, variables, checkTypeFunc)
		{
			
		}

		public override bool AllowLongPaths { get { return true; } }

		public override Option<ProblemDescription> ValidateConstantUsage(IConstant constant)
		{
			// Never returns a problem, so every constant is accepted.
			return Option.None;
		}

		/// <summary>
		/// One static instance serves all contexts; Functions asks it for the dictionary on each
		/// read.
		/// </summary>
		private static readonly FunctionLibrary functionLibrary = new FunctionLibrary();		

		public override IDictionary<string, IFunctionDefinition<Expr>> Functions => functionLibrary.GetFunctions();
	}
}
