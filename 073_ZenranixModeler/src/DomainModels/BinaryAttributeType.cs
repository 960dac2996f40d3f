/*
 * Defines the Binary attribute type, with an empty default value and DataType.Binary as its data
 * type. Every non-empty value written in the model is rejected, so only an empty default can pass.
 * Instances carry no settings and all compare equal.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [UINameAttribute("Binary")]
    [ModelClass("DomainModels", "BinaryAttributeType", SdkName = "DomainModels$BinaryAttributeType")]
    public sealed class BinaryAttributeType : AttributeTypeBase
    {
        public override string GetDefaultDefaultValue() => "";
        public override DataType GetDataType() => DataType.Binary;

        public override LocalizableString Description => "A value of type Binary can represent, for example, the contents of a file. However, in most cases you want to use a specialization of FileDocument or Image to store file contents.";

        protected override Result CheckNonEmptyValue(string value)
        {
            // Fails unconditionally, whatever the text, so no literal value of this type ever
            // passes this check.
            return Result.Failure("Values of type Binary cannot be written down.");
        }

        public override bool Equals(object obj) => obj is BinaryAttributeType;
        public override int GetHashCode() => HashCode.Combine(nameof(BinaryAttributeType));

        /// <summary>
        /// Passes a null container to the main constructor.
        /// </summary>
        public BinaryAttributeType() : this(null)
        {
        }

        public BinaryAttributeType(IDocumentObject container) : base(container)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
