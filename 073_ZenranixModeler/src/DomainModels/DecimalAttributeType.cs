/*
 * Defines the Decimal attribute type on DecimalAttributeTypeBase. A value is parsed with invariant
 * number formatting, its absolute value is rendered back to text, and the digits before and after
 * the point are limited to 20 and 8. Parse and overflow errors map to the shared numeric problem
 * messages. All instances compare equal.
 */
using System;
using System.Globalization;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Decimal")]
    [ModelClass("DomainModels", "DecimalAttributeType", SdkName = "DomainModels$DecimalAttributeType")]
    public sealed class DecimalAttributeType : DecimalAttributeTypeBase
    {
        public override DataType GetDataType() => DataType.Decimal;

        public override LocalizableString Description => "A value of type Decimal is a number with digits after the decimal point. The Decimal type can be used for calculations with high precision. Use this type to represent money, for example.\n\nNOTE: The precision in the database is limited to 20 digits before and 8 digits after the decimal point.";

        protected override Result CheckNonEmptyValue(string value)
        {
            const int maxPreDecimalDigits = 20;
            const int maxAfterDecimalDigits = 8;
            try
            {
                // Math.Abs drops a minus sign so it is not counted as a digit. For example,
                // "-123.456" becomes "123.456" and splits into "123" and "456", giving 3 and 3
                // digits, which is accepted. Decimal keeps the scale it was parsed with, so
                // trailing zeros count.
                string[] split = (Math.Abs(decimal.Parse(value, DoubleUtil.InvariantNumberFormatInfo)).ToString(DoubleUtil.InvariantNumberFormatInfo).Split('.'));
                // Without a point the split yields one element and only the integer part is
                // checked; "0.123456789" fails on its 9 fractional digits.
                if (split[0].Length > maxPreDecimalDigits || (split.Length > 1 && split[1].Length > maxAfterDecimalDigits))
                {
                    return Result.Failure(ProblemDescriptions.CE9704__DECIMAL_ATTRIBUTE_DEFAULT_VALUE_OUT_OF_RANGE.Message);
                }
                return Result.Success();
            }
            catch (FormatException)
            {
                // The wording is chosen by the inherited ValueCanBeEmpty flag.
                return ValueCanBeEmpty
                    ? Result.Failure(ProblemDescriptions.CE9701__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_EMTPY_OR_A_WHOLE_NUMBER.Message)
                    : Result.Failure(ProblemDescriptions.CE9700__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_SHOULD_BE_A_WHOLE_NUMBER.Message);
            }
            catch (OverflowException)
            {
                // Text beyond the decimal range reports decimal's minimum and maximum in invariant
                // form.
                var problemDescription = ProblemDescriptions.CE9702__NUMERIC_ATTRIBUTE_DEFAULT_VALUE_OUT_OF_RANGE(Decimal.MinValue.ToString(CultureInfo.InvariantCulture), Decimal.MaxValue.ToString(CultureInfo.InvariantCulture));

                return Result.Failure(problemDescription.Message);
            }
        }

        public override bool Equals(object obj) => obj is DecimalAttributeType;
        public override int GetHashCode() => HashCode.Combine(nameof(DecimalAttributeType));

        public DecimalAttributeType() : this(null)
        {
        }

        public DecimalAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
