/*
 * Builds the table of functions and operators that microflow expressions may call, with each entry
 * listing the argument-type combinations it accepts and the result type of each. The constructor
 * collects every definition in a local list and then registers them one by one through the
 * inherited AddFunction. Most entries come from the inherited CreateSimpleFunction, which takes
 * either a single argument-kind array with a result kind or a set of FunctionSignature overloads.
 * The private static helpers at the bottom build whole families, such as the date differences,
 * date additions, equality and arithmetic, from one shared signature set, so that each name in a
 * family is typed the same way. Arithmetic and comparison operators also receive an error message
 * provider, while the other simple functions pass null.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
	/// <summary>
	/// Names and signatures are fixed in the constructor, so each instance carries the same
	/// function set and the class holds no other state.
	/// </summary>
	public class FunctionLibrary : CommonFunctionLibrary<Expr>
	{
		/// <summary>
		/// Defines the whole set eagerly; changing what an expression may call, or how a call is
		/// typed, means editing the entries here or the helper that builds them.
		/// </summary>
		public FunctionLibrary()
		{
			// Every definition is gathered here first and only registered in the loop at the end,
			// so registration follows the order of the Add calls below.
			List<IFunctionDefinition<Expr>> list = new List<IFunctionDefinition<Expr>>();
			// IsNewFunction, MinMaxFunction and DateTimeFunction are dedicated classes whose
			// typing lives in those classes rather than in a signature list here.
			list.Add(new IsNewFunction());
			// The single-array overload declares one signature: exactly one Boolean argument
			// giving a Boolean.
			list.Add(CreateSimpleFunction("not", new[] { DataTypeKind.Boolean }, DataTypeKind.Boolean, null));
			// "and" and "or" come from the inherited logical helper, so their accepted kinds are
			// defined there, not in this file.
			list.Add(CreateLogicalFunction("and"));
			list.Add(CreateLogicalFunction("or"));
			list.Add(new MinMaxFunction("min"));
			list.Add(new MinMaxFunction("max"));
			// Two overloads keep the numeric kind, so abs of an Integer stays Integer and abs of a
			// Decimal stays Decimal.
			list.Add(CreateSimpleFunction("abs", new[] { new FunctionSignature(new[] { DataTypeKind.Integer }, DataTypeKind.Integer), new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.Decimal) }, null));
			// floor and ceil accept only Decimal yet are typed Integer, so their result can be
			// used where an Integer is required.
			list.Add(CreateSimpleFunction("floor", new[] { new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.Integer) }, null));
			list.Add(CreateSimpleFunction("ceil", new[] { new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.Integer) }, null));
			// The result kind depends on the arity: round(x) is typed Integer, while round(x, n)
			// with an Integer n is typed Decimal.
			list.Add(CreateSimpleFunction("round", new[] { new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.Integer), new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Integer }, DataTypeKind.Decimal) }, null));
			// An empty argument array declares a call with no arguments that is typed Decimal.
			list.Add(CreateSimpleFunction("random", new DataTypeKind[0], DataTypeKind.Decimal, null));
			list.Add(CreateSimpleFunction("pow", new[] { new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Decimal }, DataTypeKind.Decimal) }, null));
			list.Add(CreateSimpleFunction("toUpperCase", new[] { DataTypeKind.String }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("toLowerCase", new[] { DataTypeKind.String }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("trim", new[] { DataTypeKind.String }, DataTypeKind.String, null));
			// substring takes an Integer after the string and optionally a second Integer; both
			// forms return String.
			list.Add(CreateSimpleFunction("substring", new[] { new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Integer }, DataTypeKind.String), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Integer, DataTypeKind.Integer }, DataTypeKind.String) }, null));
			list.Add(CreateSimpleFunction("contains", new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Boolean, null));
			list.Add(CreateSimpleFunction("urlEncode", new[] { DataTypeKind.String }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("urlDecode", new[] { DataTypeKind.String }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("startsWith", new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Boolean, null));
			list.Add(CreateSimpleFunction("endsWith", new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Boolean, null));
			// find and findLast both take two strings with an optional trailing Integer and return
			// Integer in both forms.
			list.Add(CreateSimpleFunction("find", new[] { new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Integer), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.Integer }, DataTypeKind.Integer) }, null));
			list.Add(CreateSimpleFunction("findLast", new[] { new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Integer), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.Integer }, DataTypeKind.Integer) }, null));
			// Five overloads cover Integer, Boolean, Decimal, DateTime and Enumeration; a String
			// argument matches none of them.
			list.Add(CreateSimpleFunction("toString", new[] { new FunctionSignature(new[] { DataTypeKind.Integer }, DataTypeKind.String), new FunctionSignature(new[] { DataTypeKind.Boolean }, DataTypeKind.String), new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.String), new FunctionSignature(new[] { DataTypeKind.DateTime }, DataTypeKind.String), new FunctionSignature(new[] { DataTypeKind.Enumeration }, DataTypeKind.String) }, null));
			list.Add(CreateSimpleFunction("getKey", new[] { DataTypeKind.Enumeration }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("getCaption", new[] { DataTypeKind.Enumeration }, DataTypeKind.String, null));
			// formatDecimal needs a Decimal plus one or two String arguments.
			list.Add(CreateSimpleFunction("formatDecimal", new[] { new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.String }, DataTypeKind.String), new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.String, DataTypeKind.String }, DataTypeKind.String) }, null));
			// Six overloads: the string alone, the string with an OptionalDecimal or a Decimal,
			// and the same three with a second String inserted; OptionalDecimal and Decimal are
			// listed as separate signatures. All six return Decimal.
			list.Add(CreateSimpleFunction("parseDecimal", new[] { new FunctionSignature(new[] { DataTypeKind.String }, DataTypeKind.Decimal), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.OptionalDecimal }, DataTypeKind.Decimal), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Decimal }, DataTypeKind.Decimal), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Decimal), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.OptionalDecimal }, DataTypeKind.Decimal), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.Decimal }, DataTypeKind.Decimal) }, null));
			// Same pattern as parseDecimal without the middle String: the string alone or followed
			// by an OptionalInteger or an Integer, each typed Integer.
			list.Add(CreateSimpleFunction("parseInteger", new[] { new FunctionSignature(new[] { DataTypeKind.String }, DataTypeKind.Integer), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.OptionalInteger }, DataTypeKind.Integer), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Integer }, DataTypeKind.Integer) }, null));
			list.Add(new DateTimeFunction("dateTime"));
			list.Add(new DateTimeFunction("dateTimeUTC"));
			// The DateTime formatters accept the value alone or with one String; the UTC variant
			// has the same two overloads.
			list.Add(CreateSimpleFunction("formatDateTime", new[] { new FunctionSignature(new[] { DataTypeKind.DateTime }, DataTypeKind.String), new FunctionSignature(new[] { DataTypeKind.DateTime, DataTypeKind.String }, DataTypeKind.String) }, null));
			list.Add(CreateSimpleFunction("formatDateTimeUTC", new[] { new FunctionSignature(new[] { DataTypeKind.DateTime }, DataTypeKind.String), new FunctionSignature(new[] { DataTypeKind.DateTime, DataTypeKind.String }, DataTypeKind.String) }, null));
			// formatDate, formatTime and their UTC forms take only a DateTime, with no String
			// overload.
			list.Add(CreateSimpleFunction("formatDate", new[] { DataTypeKind.DateTime }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("formatDateUTC", new[] { DataTypeKind.DateTime }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("formatTime", new[] { DataTypeKind.DateTime }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("formatTimeUTC", new[] { DataTypeKind.DateTime }, DataTypeKind.String, null));
			// Parsing needs at least two String arguments; an optional third may be typed
			// OptionalDateTime or DateTime, and every form yields DateTime.
			list.Add(CreateSimpleFunction("parseDateTime", new[] { new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.DateTime), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.OptionalDateTime }, DataTypeKind.DateTime), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.DateTime }, DataTypeKind.DateTime) }, null));
			list.Add(CreateSimpleFunction("parseDateTimeUTC", new[] { new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.DateTime), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.OptionalDateTime }, DataTypeKind.DateTime), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.DateTime }, DataTypeKind.DateTime) }, null));
			// Each name here gets the same two-DateTime signature typed Decimal from
			// CreateBetweenFunction.
			list.Add(CreateBetweenFunction("millisecondsBetween"));
			list.Add(CreateBetweenFunction("secondsBetween"));
			list.Add(CreateBetweenFunction("minutesBetween"));
			list.Add(CreateBetweenFunction("hoursBetween"));
			list.Add(CreateBetweenFunction("daysBetween"));
			list.Add(CreateBetweenFunction("weeksBetween"));
			// Unlike the helper-built differences above, the calendar month and year counts are
			// typed Integer.
			list.Add(CreateSimpleFunction("calendarMonthsBetween", new[] { DataTypeKind.DateTime, DataTypeKind.DateTime }, DataTypeKind.Integer, null));
			list.Add(CreateSimpleFunction("calendarYearsBetween", new[] { DataTypeKind.DateTime, DataTypeKind.DateTime }, DataTypeKind.Integer, null));
			// dateTimeToEpoch and epochToDateTime are mirror signatures: DateTime to Integer and
			// Integer to DateTime.
			list.Add(CreateSimpleFunction("dateTimeToEpoch", new[] { DataTypeKind.DateTime }, DataTypeKind.Integer, null));
			list.Add(CreateSimpleFunction("epochToDateTime", new[] { DataTypeKind.Integer }, DataTypeKind.DateTime, null));
			// Each name gets a DateTime plus an Integer amount returning DateTime; UTC variants
			// are declared only for days, weeks, months and years.
			list.Add(CreateAddTimeFunction("addMilliseconds"));
			list.Add(CreateAddTimeFunction("addSeconds"));
			list.Add(CreateAddTimeFunction("addMinutes"));
			list.Add(CreateAddTimeFunction("addHours"));
			list.Add(CreateAddTimeFunction("addDays"));
			list.Add(CreateAddTimeFunction("addWeeks"));
			list.Add(CreateAddTimeFunction("addMonths"));
			list.Add(CreateAddTimeFunction("addYears"));
			list.Add(CreateAddTimeFunction("addDaysUTC"));
			list.Add(CreateAddTimeFunction("addWeeksUTC"));
			list.Add(CreateAddTimeFunction("addMonthsUTC"));
			list.Add(CreateAddTimeFunction("addYearsUTC"));
			// Each name maps a DateTime to a DateTime; UTC variants are declared only for hours,
			// days, months and years.
			list.Add(CreateTrimFunction("trimToSeconds"));
			list.Add(CreateTrimFunction("trimToMinutes"));
			list.Add(CreateTrimFunction("trimToHours"));
			list.Add(CreateTrimFunction("trimToDays"));
			list.Add(CreateTrimFunction("trimToMonths"));
			list.Add(CreateTrimFunction("trimToYears"));
			list.Add(CreateTrimFunction("trimToHoursUTC"));
			list.Add(CreateTrimFunction("trimToDaysUTC"));
			list.Add(CreateTrimFunction("trimToMonthsUTC"));
			list.Add(CreateTrimFunction("trimToYearsUTC"));
			// Takes one String and is typed Integer.
			list.Add(CreateSimpleFunction("length", new[] { DataTypeKind.String }, DataTypeKind.Integer, null));
			// replaceFirst and replaceAll take three Strings; isMatch takes two and is typed
			// Boolean.
			list.Add(CreateSimpleFunction("replaceFirst", new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.String }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("replaceAll", new[] { DataTypeKind.String, DataTypeKind.String, DataTypeKind.String }, DataTypeKind.String, null));
			list.Add(CreateSimpleFunction("isMatch", new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Boolean, null));
			// "=" and "!=" share one signature set, so any pair of kinds that can be tested for
			// equality can also be tested for inequality.
			list.Add(CreateEqualityFunction("="));
			list.Add(CreateEqualityFunction("!="));
			// The four ordering operators share one signature set and one error message provider.
			list.Add(CreateComparisonFunction(">"));
			list.Add(CreateComparisonFunction("<"));
			list.Add(CreateComparisonFunction(">="));
			list.Add(CreateComparisonFunction("<="));
			// Arithmetic operators share a base signature set; only "-" and "+" get extra
			// overloads, and ":" and "div" change the Integer/Integer result kind.
			list.Add(CreateMathematicalFunction("+"));
			list.Add(CreateMathematicalFunction("-"));
			list.Add(CreateMathematicalFunction("*"));
			list.Add(CreateMathematicalFunction("mod"));
			list.Add(CreateMathematicalFunction(":"));
			list.Add(CreateMathematicalFunction("div"));
			// Registers the definitions in list order through the inherited AddFunction.
			foreach (IFunctionDefinition<Expr> item in list)
			{
				AddFunction(item);
			}
		}
		/// <summary>
		/// Time differences between two DateTimes are typed Decimal, so a difference in days may
		/// carry a fractional part.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateBetweenFunction(string name)
		{
			return CreateSimpleFunction(name, new[] { DataTypeKind.DateTime, DataTypeKind.DateTime }, DataTypeKind.Decimal, null);
		}

		/// <summary>
		/// The amount to add must be Integer; a Decimal amount matches no signature.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateAddTimeFunction(string name)
		{
			return CreateSimpleFunction(name, new[] { DataTypeKind.DateTime, DataTypeKind.Integer }, DataTypeKind.DateTime, null);
		}

		/// <summary>
		/// One DateTime in, one DateTime out.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateTrimFunction(string name)
		{
			return CreateSimpleFunction(name, new[] { DataTypeKind.DateTime }, DataTypeKind.DateTime, null);
		}

		/// <summary>
		/// Lists 33 signatures, all typed Boolean: Empty against itself, Empty on either side of
		/// nine other kinds, same-kind pairs, the mixed Integer and Decimal pairs, and Object
		/// against Id in both orders. A pair such as String with Integer matches none of them. It
		/// builds an EqualityFunction directly and passes no error message provider.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateEqualityFunction(string name)
		{
			return new EqualityFunction(name, new FunctionSignature[] { new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Decimal }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Integer }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.DateTime }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.String }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Enumeration }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Object }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.List }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.Id }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Empty, DataTypeKind.IdList }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.DateTime, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Enumeration, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Object, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.List, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Id, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.IdList, DataTypeKind.Empty }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Integer }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Decimal }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Integer }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Decimal }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Boolean, DataTypeKind.Boolean }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.DateTime, DataTypeKind.DateTime }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Object, DataTypeKind.Id }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Id, DataTypeKind.Object }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Enumeration, DataTypeKind.Enumeration }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Object, DataTypeKind.Object }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.List, DataTypeKind.List }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Id, DataTypeKind.Id }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.IdList, DataTypeKind.IdList }, DataTypeKind.Boolean) });
		}

		/// <summary>
		/// Builds the operator's signatures in a list so that the "-" and "+" branches can append
		/// extra overloads before the definition is created.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateMathematicalFunction(string name)
		{
			// Integer/Integer stays Integer except for ":" and "div", where 7 div 2 is typed
			// Decimal while 7 * 2 is typed Integer; any pair that includes a Decimal is typed
			// Decimal.
			List<FunctionSignature> list = new List<FunctionSignature>
			{
				new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Integer }, (name == ":" || name == "div") ? DataTypeKind.Decimal : DataTypeKind.Integer),
				new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Decimal }, DataTypeKind.Decimal),
				new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Integer }, DataTypeKind.Decimal),
				new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Float }, DataTypeKind.Decimal),
				new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Decimal }, DataTypeKind.Decimal)
			};
			// Adds one-argument forms, which allow a leading minus on an Integer or a Decimal and
			// keep the operand's kind.
			if (name == "-")
			{
				list.AddRange(new FunctionSignature[2]
				{
					new FunctionSignature(new[] { DataTypeKind.Integer }, DataTypeKind.Integer),
					new FunctionSignature(new[] { DataTypeKind.Decimal }, DataTypeKind.Decimal)
				});
			}
			else if (name == "+")
			{
				// Adds concatenation: a String on the left joins String, Integer, Float or
				// Decimal, and an Integer or Decimal on the left joins a String, so "a" + 1 is
				// typed String.
				list.AddRange(new FunctionSignature[6]
				{
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Integer }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Float }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.Decimal }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.String }, DataTypeKind.String),
					new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.String }, DataTypeKind.String)
				});
			}
			// Only the arithmetic operators use MathematicalErrorMessageProvider.
			return CreateSimpleFunction(name, list, new MathematicalErrorMessageProvider());
		}

		/// <summary>
		/// Ordering covers Integer and Decimal in any mix, plus String/String and
		/// DateTime/DateTime; Boolean, Enumeration and Empty arguments match no signature here.
		/// </summary>
		private static IFunctionDefinition<Expr> CreateComparisonFunction(string name)
		{
			return CreateSimpleFunction(name, new[] { new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Integer }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Integer, DataTypeKind.Decimal }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Integer }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.Decimal, DataTypeKind.Decimal }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.String, DataTypeKind.String }, DataTypeKind.Boolean), new FunctionSignature(new[] { DataTypeKind.DateTime, DataTypeKind.DateTime }, DataTypeKind.Boolean) }, new ComparisonErrorMessageProvider<Expr>());
		}
	}
}
