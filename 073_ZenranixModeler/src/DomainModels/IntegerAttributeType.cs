/*
 * Defines the Integer attribute type on IntegerAttributeTypeBase. Non-empty values are parsed as
 * 32-bit ints with invariant culture, and the result is reduced to plain success or failure.
 * Format errors pick one of two messages by ValueCanBeEmpty, and overflow reports the int range.
 * All instances compare equal.
 */
using System;
using System.Globalization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Integer")]
    [ModelClass("DomainModels", "IntegerAttributeType", SdkName = "DomainModels$IntegerAttributeType")]
    public sealed class IntegerAttributeType : IntegerAttributeTypeBase
    {
        public override LocalizableString Description => "A value of type Integer is a positive or negative number without decimals. The maximum value that can be represented is +/-2147483647. Use Long if you need to represent larger numbers.";

        protected override Result CheckNonEmptyValue(string value)
        {
            // Keeps only the outcome; the parsed number is discarded.
            return ParseValue(value).WithoutValue();
        }

        /// <summary>
        /// Unlike LongAttributeType.ParseValue, there is no lower bound.
        /// </summary>
        private Result<int> ParseValue(string value)
        {
            try
            {
                // "2147483647" passes, "2147483648" overflows, and "1.5" or "12abc" is a format
                // error; a leading sign and surrounding whitespace are allowed.
                return Result.Success(int.Parse(value, CultureInfo.InvariantCulture));
            }
            catch (FormatException)
            {
                return ValueCanBeEmpty
                    ? Result.Failure<int>(ProblemDescriptions.CE9701__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_EMTPY_OR_A_WHOLE_NUMBER.Message)
                    : Result.Failure<int>(ProblemDescriptions.CE9700__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_WHOLE_NUMBER.Message);
            }
            catch (OverflowException)
            {
                // The message bounds come from Int32, rendered in invariant form.
                var problemDescription = ProblemDescriptions.CE9702__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_OUT_OF_RANGE(Int32.MinValue.ToString(CultureInfo.InvariantCulture), Int32.MaxValue.ToString(CultureInfo.InvariantCulture));

                return Result.Failure<int>(problemDescription.Message);
            }
        }

        public override bool Equals(object obj) => obj is IntegerAttributeType;
        public override int GetHashCode() => HashCode.Combine(nameof(IntegerAttributeType));

        public IntegerAttributeType() : this(null)
        {
        }

        public IntegerAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
