/*
 * Shared base for the Float and Currency attribute types: both report DataType.Float, and their
 * values are validated by parsing them as double with invariant number formatting.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "FloatAttributeTypeBase", SdkName = "DomainModels$FloatAttributeTypeBase")]
    public abstract class FloatAttributeTypeBase : DecimalAttributeTypeBase
    {
        protected FloatAttributeTypeBase(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }

        public sealed override DataType GetDataType()
        {
            return DataType.Float;
        }

        /// <summary>
        /// Sealed, so every float-based type validates values the same way: "1.5" passes, "abc"
        /// fails with CE0758, and an OverflowException from parsing maps to CE0759.
        /// </summary>
        protected sealed override Result CheckNonEmptyValue(string value)
        {
            try
            {
                double.Parse(value, DoubleUtil.InvariantNumberFormatInfo);
                return Result.Success();
            }
            catch (FormatException)
            {
                return Result.Failure(ProblemDescriptions.CE0758__VALUE_SHOULD_BE_EMPTY_OR_NUMBER);
            }
            catch (OverflowException)
            {
                return Result.Failure(ProblemDescriptions.CE0759__VALUE_TOO_LARGE);
            }
        }
    }
}
