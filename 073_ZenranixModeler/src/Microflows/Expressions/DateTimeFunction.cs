/*
 * Type-checks a date-time constructor function whose arguments must all be literal integers, in
 * the order year, month, day, hour, minute, second and millisecond. Check builds an actual
 * DateTime from the literal values so that impossible dates are caught at check time. It returns
 * DateTime only when the value is valid and its year is not before 1800. The same one-to-seven
 * argument rule produces the autocomplete signatures.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Expressions;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility.Expressions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Expressions
{
    class DateTimeFunction : FunctionDefinitionBase<Expr>, IHasSignatures
    {
        public DateTimeFunction(string name) : base(name) { }

        public override DataType Check(IHasContext context, ErrorCollection errors, TextRange range, IList<Expr> arguments, IList<DataType> argumentTypes)
        {
            bool allAreLiteralIntegers = true;

            // The loop stops at the first argument that is not an integer literal, so once the
            // flag survives, the later casts to LiteralExpr cannot fail.
            for (int i = 0; i < arguments.Count; i++)
            {
                if (!(arguments[i] is LiteralExpr)
                    || argumentTypes[i].Kind != DataTypeKind.Integer)
                {
                    allAreLiteralIntegers = false;
                    break;
                }
            }

            // With zero arguments the loop never runs and the flag stays true, so only the count
            // check rejects that case.
            if (arguments.Count < 1 || arguments.Count > 7 || !allAreLiteralIntegers)
            {
                errors.LegacyAddError(
                    "The function '" + Name + "' takes one to seven literal Integers.",
                    range);
                return DataType.Unknown;
            }

            var year = Convert.ToInt32(((LiteralExpr)arguments[0]).Value);
            // Trailing parts that are not given take their lowest value: with only year and month
            // given, day becomes 1 and every time part becomes 0.
            var month = arguments.Count > 1 ? Convert.ToInt32(((LiteralExpr)arguments[1]).Value) : 1;
            var day = arguments.Count > 2 ? Convert.ToInt32(((LiteralExpr)arguments[2]).Value) : 1;
            var hour = arguments.Count > 3 ? Convert.ToInt32(((LiteralExpr)arguments[3]).Value) : 0;
            var minute = arguments.Count > 4 ? Convert.ToInt32(((LiteralExpr)arguments[4]).Value) : 0;
            var second = arguments.Count > 5 ? Convert.ToInt32(((LiteralExpr)arguments[5]).Value) : 0;
            var millisecond = arguments.Count > 6 ? Convert.ToInt32(((LiteralExpr)arguments[6]).Value) : 0;
            try
            {
                // The DateTime constructor throws ArgumentOutOfRangeException, a subclass of
                // ArgumentException, for values such as month 13 or day 31 in a 30-day month. The
                // catch below turns that into a check error.
                var date = new DateTime(year, month, day, hour, minute, second, millisecond);
                if (date.Year < 1800)
                {
                    errors.LegacyAddError("Dates before the year 1800 are not allowed.", range);
                    return DataType.Unknown;
                }
            }
            catch (ArgumentException)
            {
                errors.LegacyAddError(
                    "The arguments to the function '" + Name + "' result in an invalid DateTime value.",
                    range);
                return DataType.Unknown;
            }

            return DataType.DateTime;
        }

        public IEnumerable<AutoCompleteSignature> Signatures => dateTimeSignatures;

        /// <summary>
        /// One signature for each argument count, from one to seven Integer parameters.
        /// </summary>
        private static readonly IEnumerable<AutoCompleteSignature> dateTimeSignatures = Enumerable.
            Range(1, 7).Select(CreateDateTimeSignature);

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
