/*
 * Describes isSyncing, which accepts any arguments without checking them and always yields
 * Boolean. Its auto-complete signature lists no parameters.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal class IsSyncingFunction : FunctionDefinitionBase<Expr>, IHasSignatures
	{
		public IsSyncingFunction() : base("isSyncing") { }

		public IEnumerable<AutoCompleteSignature> Signatures
		{
			get
			{
				// ParameterTypes keeps its empty default, so the signature prints as just the
				// return type.
				yield return new AutoCompleteSignature
				{
					ReturnType = DataType.Boolean
				};
			}
		}

		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			return DataType.Boolean;
		}
	}
}
