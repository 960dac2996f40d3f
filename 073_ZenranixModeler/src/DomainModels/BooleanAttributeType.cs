/*
 * Defines the Boolean attribute type: values may not be empty, the default is "false", and only
 * the exact strings "true" and "false" are accepted. Instances carry no settings and all compare
 * equal.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Boolean")]
    [ModelClass("DomainModels", "BooleanAttributeType", SdkName = "DomainModels$BooleanAttributeType")]
    public sealed class BooleanAttributeType : AttributeTypeBase
    {
        /// <summary>
        /// With empty values disallowed, every value of this type must be one of the two literals.
        /// </summary>
        protected override bool ValueCanBeEmpty => false;

        public override string GetDefaultDefaultValue() => "false";
        public override DataType GetDataType() => DataType.Boolean;

        public override LocalizableString Description => "A value of type Boolean is either true or false.";

        protected override Result CheckNonEmptyValue(string value)
        {
            // The comparison is exact and case-sensitive, so "True", "FALSE" or " true" with a
            // leading space fails.
            return Result.Conditional(value == "true" || value == "false", "Value must be either 'true' or 'false'.");
        }

        public override bool Equals(object obj) => obj is BooleanAttributeType;
        public override int GetHashCode() => HashCode.Combine(nameof(BinaryAttributeType));

        public BooleanAttributeType() : this(null)
        {
        }

        public BooleanAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
