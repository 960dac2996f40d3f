/*
 * Registers an expression function named isSyncing that takes no arguments and always type-checks
 * to Boolean. It adds no errors, and it offers one autocompletion signature that sets only the
 * return type.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal class IsSyncingFunction : FunctionDefinitionBase<Expr>, IHasSignatures
	{
		public IsSyncingFunction() : base("isSyncing")
		{
		}
		
		public IEnumerable<AutoCompleteSignature> Signatures
		{
			get
			{
				yield return new AutoCompleteSignature { ReturnType = DataType.Boolean };
			}
		}

		/// <summary>
		/// Ignores the arguments and their types entirely, so a call such as isSyncing(1) still
		/// checks as Boolean without an error.
		/// </summary>
		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			return DataType.Boolean;
		}
	}
}
