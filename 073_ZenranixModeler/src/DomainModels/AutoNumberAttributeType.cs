/*
 * Defines the AutoNumber attribute type, an integer-based type whose values may not be empty and
 * whose default is "1". Validation goes through the shared parser in LongAttributeType with a
 * lower bound of 1 and keeps only success or the failure message. Any two instances compare equal,
 * since the type carries no settings.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("AutoNumber")]
    [ModelClass("DomainModels", "AutoNumberAttributeType", SdkName = "DomainModels$AutoNumberAttributeType")]
    public sealed class AutoNumberAttributeType : IntegerAttributeTypeBase
    {
        /// <summary>
        /// The false value is also passed to the long parser, so a malformed value gets the "should
        /// be a whole number" message rather than the "empty or a whole number" one.
        /// </summary>
        protected override bool ValueCanBeEmpty => false;

        public override string GetDefaultDefaultValue() => "1";

        public override LocalizableString Description => "A value of type AutoNumber is an automatically generated number. The default value of the attribute determines the first number that will be generated. Each created object will have an AutoNumber that is one greater than the previous one. AutoNumbers can only be used for persistable entities as the AutoNumber value is computed in the database.";

        protected override Result CheckNonEmptyValue(string value)
        {
            // Parses as a long with minimum 1: "0" or "-5" fails with the minimum-value message,
            // "1" and "42" pass, and "99999999999" also passes because the range checked is that
            // of long.
            var result = LongAttributeType.ParseValue(value, ValueCanBeEmpty, minValue: 1);
            // WithoutValue drops the parsed number and keeps the failure; on success a fresh
            // valueless Success is returned.
            return result.Failed
                ? result.WithoutValue()
                : Result.Success();
        }

        public override bool Equals(object obj) => obj is AutoNumberAttributeType;

        /// <summary>
        /// The hash comes from the type name alone, matching Equals, under which every instance
        /// equals every other.
        /// </summary>
        public override int GetHashCode() => HashCode.Combine(nameof(AutoNumberAttributeType));

        public AutoNumberAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
