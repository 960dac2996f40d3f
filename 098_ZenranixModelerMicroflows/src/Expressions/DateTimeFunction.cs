/*
 * Type-checks a date-building function whose arguments must all be literal Integers, from one (the
 * year) up to seven (year through millisecond). The values are used to build a DateTime, which
 * confirms they form a real date no earlier than the year 1800. Only then does the check return
 * DateTime. The function also offers seven autocomplete signatures, one for each allowed argument
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;

namespace Zenranix.Modeler.Microflows.Expressions
{
  internal class DateTimeFunction : FunctionDefinitionBase<Expr>, IHasSignatures
  {
    public DateTimeFunction(string name)
      : base(name)
    {
    }

    public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
    {
      // Scanning stops at the first argument that is not both a LiteralExpr and typed Integer. One
      // such argument makes the whole call invalid.
      var allArgumentsAreLiteralIntegers = true;
      for (var i = 0; i < arguments.Count; i++)
      {
        var argument = arguments[i];
        if (argument is LiteralExpr && argumentTypes[i].Kind == DataTypeKind.Integer)
        {
          continue;
        }
        allArgumentsAreLiteralIntegers = false;
        break;
      }

      // The argument-count and literal checks share one error message. With zero or eight
      // arguments, the casts below are never reached.
      if (arguments.Count < 1 || arguments.Count > 7 || !allArgumentsAreLiteralIntegers)
      {
        errors.LegacyAddError(Internationalization.Localizations.I18n("The function '{0}' takes one to seven literal Integers.", this.Name), range);
        return DataType.Unknown;
      }
      var year = Convert.ToInt32(((LiteralExpr)arguments[0]).Value);
      // Omitted parts default to the start of the period: month and day to 1, time parts to 0. For
      // example, (2020, 5) becomes 2020-05-01 00:00:00.000.
      var month = arguments.Count > 1 ? Convert.ToInt32(((LiteralExpr)arguments[1]).Value) : 1;
      var day = arguments.Count > 2 ? Convert.ToInt32(((LiteralExpr)arguments[2]).Value) : 1;
      var hour = arguments.Count > 3 ? Convert.ToInt32(((LiteralExpr)arguments[3]).Value) : 0;
      var minute = arguments.Count > 4 ? Convert.ToInt32(((LiteralExpr)arguments[4]).Value) : 0;
      var second = arguments.Count > 5 ? Convert.ToInt32(((LiteralExpr)arguments[5]).Value) : 0;
      var millisecond = arguments.Count > 6 ? Convert.ToInt32(((LiteralExpr)arguments[6]).Value) : 0;
      try
      {
        // The DateTime is built only to validate the values. Out-of-range parts, such as month 13
        // or 30 February, make the constructor throw ArgumentOutOfRangeException, which the
        // ArgumentException handler below catches.
        var value = new DateTime(year: year, month: month, day: day, hour: hour, minute: minute, second: second, millisecond: millisecond);
        // The year 1800 and later passes, while 31 December 1799 gets its own error.
        if (value.Year < 1800)
        {
          errors.LegacyAddError("Dates before the year 1800 are not allowed.", range);
          return DataType.Unknown;
        }
      }
      catch (ArgumentException)
      {
        errors.LegacyAddError(Internationalization.Localizations.I18n("The arguments to the function '{0}' result in an invalid DateTime value.", this.Name), range);
        return DataType.Unknown;
      }

      return DataType.DateTime;
    }

    /// <summary>
    /// Built once: seven signatures that take 1 to 7 Integers and return DateTime, matching the
    /// argument counts that Check accepts.
    /// </summary>
    private static readonly IEnumerable<AutoCompleteSignature> dateTimeSignatures = Enumerable.Range(1, 7).Select<int, AutoCompleteSignature>(CreateDateTimeSignature);

    public IEnumerable<AutoCompleteSignature> Signatures => dateTimeSignatures;

    private static AutoCompleteSignature CreateDateTimeSignature(int numIntegers)
    {
      return new AutoCompleteSignature
      {
        ParameterTypes = Enumerable.Repeat(DataType.Integer, numIntegers),
        ReturnType = DataType.DateTime
      };
    }
  }
}
