/*
 * Type-checks the variadic min and max functions. A call needs at least two arguments, and they
 * must be all dates or all numbers. Otherwise an error is recorded and Unknown is returned. Valid
 * date calls return DateTime, and numeric calls return the widest numeric type present. The
 * signature list gives autocompletion one single-parameter entry per supported type.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Expressions;
using TextRange = Zenranix.Modeler.Utility.Expressions.TextRange;

namespace Zenranix.Modeler.Microflows.Expressions
{
	internal class MinMaxFunction : FunctionDefinitionBase<Expr>, IHasSignatures
	{
		public MinMaxFunction(string name) : base(name)
		{
		}

		public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
		{
			HashSet<DataType> argumentTypesSet = argumentTypes.ToSet();
			// The set collapses duplicates, but the count check uses the original list, so
			// (Integer, Integer) passes. A mix such as (DateTime, Integer) fails both All tests.
			if (argumentTypes.Count < 2 || !(argumentTypesSet.All(t => t == DataType.DateTime) || argumentTypesSet.All(t => t.IsNumeric)))
			{
				LocalizableString errorText = Localizations.I18n("Function '{0}' takes two or more arguments that are all dates or all numbers.", Name);
				errors.LegacyAddError(errorText, range);
				return DataType.Unknown;
			}

			// After validation a DateTime entry means every argument is a date.
			if (argumentTypesSet.Contains(DataType.DateTime))
			{
				return DataType.DateTime;
			}

			// Widening order is Decimal, then Float, then Integer; for example (Integer, Float)
			// returns Float.
			if (argumentTypesSet.Contains(DataType.Decimal))
			{
				return DataType.Decimal;
			}

			if (argumentTypesSet.Contains(DataType.Float))
			{
				return DataType.Float;
			}

			return DataType.Integer;
		}

		public IEnumerable<AutoCompleteSignature> Signatures
		{
			get
			{
				yield return new AutoCompleteSignature { ParameterTypes = new DataType[] { DataType.DateTime }, ReturnType = DataType.DateTime };
				yield return new AutoCompleteSignature { ParameterTypes = new DataType[] { DataType.Decimal }, ReturnType = DataType.Decimal };
				yield return new AutoCompleteSignature { ParameterTypes = new DataType[] { DataType.Float }, ReturnType = DataType.Float };
				yield return new AutoCompleteSignature { ParameterTypes = new DataType[] { DataType.Integer }, ReturnType = DataType.Integer };
			}
		}
	}
}
