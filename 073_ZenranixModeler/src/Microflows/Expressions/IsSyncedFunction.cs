/*
 * Type-checks the isSynced function. One object variable without a member gives Boolean; anything
 * else records an error and yields Unknown. Auto-complete sees one signature from AnyObject to
 * Boolean.
 */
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
	internal class IsSyncedFunction : FunctionDefinitionBase<Expr>, IHasSignatures
	{
		public IsSyncedFunction() : base("isSynced")
		{
		}

		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			// Every failed condition in these nested checks falls through to the single error
			// below, including zero arguments or more than one.
			if (arguments.Count == 1)
			{
				VariableExpr variable = arguments.FirstOrDefault() as VariableExpr;
				if (variable != null && variable.Member == null)
				{
					if (argumentTypes[0].IsObject)
					{
						return DataType.Boolean;
					}
				}
			}
			errors.LegacyAddError("The argument of function 'isSynced' must be an object variable reference without a member.", range);
			return DataType.Unknown;
		}

		public IEnumerable<AutoCompleteSignature> Signatures
		{
			get
			{
				yield return new AutoCompleteSignature
				{
					ParameterTypes = new[] { DataType.AnyObject },
					ReturnType = DataType.Boolean
				};
			}
		}
	}
}
