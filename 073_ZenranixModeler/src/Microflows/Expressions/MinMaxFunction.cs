/*
 * Type-checks a min or max style function whose name is given at construction. It needs at least
 * two arguments, all date-times or all numeric. It returns DateTime or the widest numeric type
 * present. Auto-complete sees four single-parameter signatures, one for each possible result type.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal class MinMaxFunction : FunctionDefinitionBase<Expr>, IHasSignatures
	{
		public MinMaxFunction(string name) : base(name) { }

		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			// The type checks run on the distinct types, so duplicates do not matter, but the
			// count test still uses the full argument list.
			HashSet<DataType> dataTypes = argumentTypes.ToSet();
			bool allDateTimeTypes = dataTypes.All(t => t == DataType.DateTime);
			bool allNumericTypes = dataTypes.All(t => t.IsNumeric);
			if ((argumentTypes.Count < 2) || (!allDateTimeTypes && !allNumericTypes))
			{
				string message = "Function '" + Name + "' takes two or more arguments that are all dates or all numbers.";
				errors.LegacyAddError(message, range);
				return DataType.Unknown;
			}
			// Reached only when the types are all dates or all numbers. Among numbers, Decimal
			// outranks Float and Float outranks Integer; for example, Integer and Float arguments
			// give Float.
			if (dataTypes.Contains(DataType.DateTime))
			{
				return DataType.DateTime;
			}
			if (dataTypes.Contains(DataType.Decimal))
			{
				return DataType.Decimal;
			}
			if (dataTypes.Contains(DataType.Float))
			{
				return DataType.Float;
			}
			return DataType.Integer;
		}

		public IEnumerable<AutoCompleteSignature> Signatures
		{
			get
			{
				yield return new AutoCompleteSignature
				{
					ParameterTypes = new[] { DataType.DateTime }, ReturnType = DataType.DateTime
				};
				yield return new AutoCompleteSignature
				{
					ParameterTypes = new[] { DataType.Decimal }, ReturnType = DataType.Decimal
				};
				yield return new AutoCompleteSignature
				{
					ParameterTypes = new[] { DataType.Float }, ReturnType = DataType.Float
				};
				yield return new AutoCompleteSignature
				{
					ParameterTypes = new[] { DataType.Integer }, ReturnType = DataType.Integer
				};
			}
		}
	}
}
