/*
 * Defines the Long attribute type and hosts the long parser that AutoNumberAttributeType also
 * uses. ParseValue reads a 64-bit integer with invariant culture, rejects numbers below an
 * optional minimum, and maps format and overflow errors to the shared numeric messages.
 * CheckNonEmptyValue calls it with no minimum and drops the parsed number. All instances compare
 * equal.
 */
using System;
using System.Globalization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Long")]
    [ModelClass("DomainModels", "LongAttributeType", SdkName = "DomainModels$LongAttributeType")]
    public sealed class LongAttributeType : IntegerAttributeTypeBase
    {
        protected override Result CheckNonEmptyValue(string value)
        {
            return ParseValue(value, ValueCanBeEmpty).WithoutValue();
        }

        public override LocalizableString Description => "A value of type Long is a positive or negative number without decimals. The maximum value that can be represented is very large (18 digits).";

        /// <summary>
        /// Internal and static so other types can reuse it. minValue defaults to Int64.MinValue, so
        /// without an argument every parsed long passes the bound check.
        /// </summary>
        internal static Result<long> ParseValue(string value, bool valueCanBeEmpty, long minValue = Int64.MinValue)
        {
            try
            {
                var number = long.Parse(value, CultureInfo.InvariantCulture);
                // Applied only after a successful parse: with minValue 1, "0" fails here, while
                // "abc" fails in the format handler.
                if (number < minValue)
                {
                    return Result.Failure<long>(ProblemDescriptions.CE9703__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_MUST_BE_HIGHER_THAN_MINIMUM_VALUE.Message);
                }
                return Result.Success(number);
            }
            catch (FormatException)
            {
                // The caller's flag picks the wording; AutoNumberAttributeType passes false.
                return valueCanBeEmpty
                    ? Result.Failure<long>(ProblemDescriptions.CE9701__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_EMTPY_OR_A_WHOLE_NUMBER.Message)
                    : Result.Failure<long>(ProblemDescriptions.CE9700__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_WHOLE_NUMBER.Message);
            }
            catch (OverflowException)
            {
                // Text beyond the long range, such as "9223372036854775808", lands here and
                // reports Int64's bounds.
                var problemDescription = ProblemDescriptions.CE9702__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_OUT_OF_RANGE(Int64.MinValue.ToString(CultureInfo.InvariantCulture), Int64.MaxValue.ToString(CultureInfo.InvariantCulture));

                return Result.Failure<long>(problemDescription.Message);
            }
        }

        public override bool Equals(object obj) => obj is LongAttributeType;
        public override int GetHashCode() => HashCode.Combine(nameof(LongAttributeType));

        public LongAttributeType() : this(null)
        {
        }

        public LongAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
