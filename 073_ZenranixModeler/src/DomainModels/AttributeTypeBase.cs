/*
 * Abstract base for attribute types that check string values. The empty string is accepted or
 * rejected through ValueCanBeEmpty, and any other value goes to the check each subclass supplies.
 * Validation-rule checks follow the same empty-string path but pass through an overridable hook
 * that by default runs the plain check. A static extension turns a DataType's kind into a new
 * attribute type with no container.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "AttributeTypeBaseImpl", SdkName = "DomainModels$AttributeType")]
    public abstract class AttributeTypeBase : DocumentObject<IDocumentObject>, IAttributeType
    {
        public abstract string GetDefaultDefaultValue();

        public abstract DataType GetDataType();

        public abstract LocalizableString Description { get; }

        protected abstract Result CheckNonEmptyValue(string value);

        protected virtual bool ValueCanBeEmpty => true;

        public Result CheckValueForValidationRule(string value)
        {
            // Only the exact empty string takes this branch; null or whitespace-only strings go on
            // to the non-empty check.
            if (value == "") return Result.Conditional(ValueCanBeEmpty, "Value cannot be empty.");
            return CheckNonEmptyValueForValidationRule(value);
        }

        public Result CheckValue(string value)
        {
            if (value == "") return Result.Conditional(ValueCanBeEmpty, "Value cannot be empty.");
            return CheckNonEmptyValue(value);
        }

        /// <summary>
        /// Subclasses can override this to check validation-rule values differently from stored
        /// values; by default both give the same result.
        /// </summary>
        protected virtual Result CheckNonEmptyValueForValidationRule(string value)
        {
            return CheckNonEmptyValue(value);
        }

        public override string ToString()
        {
            return Utility.Description.Type(this, false);
        }

        public virtual void CollectUsagesForValue(AddUsageCallback addUsage, string value) { }

        protected AttributeTypeBase(IDocumentObject container) : base(container) { }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }

    public static class DataTypeKindExtensions
    {
        /// <summary>
        /// Optional and plain kinds share one attribute type, so OptionalFloat, for example, yields
        /// a DecimalAttributeType. Any kind not listed returns null, which callers must handle, and
        /// every created type has a null container.
        /// </summary>
        public static IAttributeType CreateAttributeType(this DataType dataType)
        {
            switch (dataType.Kind)
            {
                case DataTypeKind.Boolean:
                    return new BooleanAttributeType(null);
                case DataTypeKind.Binary:
                    return new BinaryAttributeType(null);
                case DataTypeKind.Decimal:
                case DataTypeKind.OptionalDecimal:
                case DataTypeKind.Float:
                case DataTypeKind.OptionalFloat:
                    return new DecimalAttributeType(null);
                case DataTypeKind.Integer:
                case DataTypeKind.OptionalInteger:
                    return new IntegerAttributeType(null);
                case DataTypeKind.DateTime:
                case DataTypeKind.OptionalDateTime:
                    return new DateTimeAttributeType(null);
                case DataTypeKind.String:
                    return new StringAttributeType(null);
                case DataTypeKind.Enumeration:
                    // An enumeration attribute type is built from its enumeration id, so a missing
                    // id throws instead of returning an unbound type.
                    if (dataType.EnumerationId == null)
                        throw new InvalidOperationException("Can not create an enum attribute type with a null enumeration id.");
                    return new EnumerationAttributeType(null, dataType.EnumerationId);
                default:
                    return null;
            }
        }
    }
}
