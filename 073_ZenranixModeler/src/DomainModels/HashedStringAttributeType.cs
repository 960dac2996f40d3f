/*
 * Defines the Hashed string attribute type, with an empty default and String as its data type. Any
 * non-empty value passes unless it is a runtime token expression. Instances carry no settings and
 * all compare equal.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Hashed string")]
    [ModelClass("DomainModels", "HashedStringAttributeType", SdkName = "DomainModels$HashedStringAttributeType")]
    public sealed class HashedStringAttributeType : AttributeTypeBase
    {
        public override string GetDefaultDefaultValue() => "";
        public override DataType GetDataType() => DataType.String;

        public override LocalizableString Description => "A value of a HashString is a hashed value of a text. Hashing is a one-way process to safely store passwords. The hash algorithm can be selected in the app settings.";

        protected override Result CheckNonEmptyValue(string value)
        {
            // Text that RuntimeTokens recognizes as a token expression fails; all other text
            // passes, whatever its length.
            if (RuntimeTokens.IsTokenExpression(value))
                return Result.Failure("Value cannot be a token.");
            return Result.Success();
        }

        public override bool Equals(object obj) => obj is HashedStringAttributeType;
        public override int GetHashCode() => HashCode.Combine(nameof(HashedStringAttributeType));

        public HashedStringAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
