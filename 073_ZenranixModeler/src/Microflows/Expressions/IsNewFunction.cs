/*
 * Type-checks the isNew function, which accepts exactly one argument and yields Boolean. That
 * argument must be a plain object variable with no member path. For auto-complete it advertises a
 * single signature from AnyObject to Boolean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal class IsNewFunction : FunctionDefinitionBase<Expr>, IHasSignatures
	{
		public IsNewFunction() : base("isNew")
		{
		}

		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			// The as-cast gives null for any argument that is not a variable. The check below
			// rejects that case, along with a wrong argument count, a member path and a non-object
			// type.
			VariableExpr firstArgument = arguments.FirstOrDefault() as VariableExpr;
			if (arguments.Count != 1 || firstArgument == null || firstArgument.Member != null || !argumentTypes[0].IsObject)
			{
				errors.LegacyAddError("The argument of function 'isNew' must be an object variable reference without a member.", range);
				return DataType.Unknown;
			}
			return DataType.Boolean;
		}

		public IEnumerable<AutoCompleteSignature> Signatures
		{
			get
			{
				// isNew takes an object.
				yield return new AutoCompleteSignature
				{
					ParameterTypes = new[] { DataType.AnyObject },
					ReturnType = DataType.Boolean
				};
			}
		}
	}
}
