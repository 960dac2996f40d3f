/*
 * Describes a string attribute type whose one setting is a maximum length, kept in an undo-aware
 * field. A length of zero means unlimited, and new instances get 200 unless a length is passed.
 * Values are checked against that limit and rejected if they are token expressions. Check reports
 * a negative length as a model error, and two instances are equal when their lengths match.
 */
namespace Zenranix.Modeler.DomainModels
{
    using System;
    using Common;
    using Internationalization;
    using Zenranix.Common;
    using Zenranix.Modeler.Utility;
    using Storage;
    using Undo;
    using Utility;

    [UINameAttribute("String")]
    [ModelClass("DomainModels", "StringAttributeType", SdkName = "DomainModels$StringAttributeType")]
    public sealed class StringAttributeType : AttributeTypeBase, ICheckable, IStorageObject
    {
        /// <summary>
        /// Zero means there is no maximum; HasUnlimitedLength and ToString test for exactly this
        /// value.
        /// </summary>
        public const int UNLIMITED_LENGTH = 0;
        public const int DEFAULT_LENGTH = 200;

        private readonly UndoAware<int> _length;

        [ModelProperty("Length", RetentionType.Required, SdkName = "length")]
        public int Length
        {
            get
            {
                return this._length.Value;
            }

            set
            {
                this._length.Value = value;
            }
        }

        public bool HasUnlimitedLength
        {
            get
            {
                return Length == UNLIMITED_LENGTH;
            }
        }

        public override string GetDefaultDefaultValue()
        {
            return "";
        }

        public override DataType GetDataType()
        {
            return DataType.String;
        }

        public override LocalizableString Description
        {
            get
            {
                return (LocalizableString)"A value of type String is a text containing letters, spaces, numbers and other characters.";
            }
        }

        /// <summary>
        /// The length limit is checked first, so an over-long token expression gets the length
        /// failure rather than the token one. With Length 5, "abcdef" fails; with Length 0, a value
        /// of any length passes this step.
        /// </summary>
        protected override Result CheckNonEmptyValue(string value)
        {
            if (!HasUnlimitedLength && value.Length > Length)
            {
                return Result.Failure((LocalizableString)"Value is longer than maximum length.");
            }

            if (RuntimeTokens.IsTokenExpression(value))
            {
                return Result.Failure((LocalizableString)"Value cannot be a token.");
            }

            return Result.Success();
        }

        public void Check(IProblems problems)
        {
            // Only negative lengths are reported, because zero is valid and means unlimited.
            if (Length < 0)
            {
                problems.AddError(ProblemDescriptions.CE0151__LENGTH_SHOULD_BE_GREATER_THAN_OR_EQUAL_TO_ZERO).At(this);
            }
        }

        public override string ToString()
        {
            // Gives "String (200)" for the default length and "String (unlimited)" for zero.
            string length = HasUnlimitedLength ? "unlimited" : Length.ToString();
            return $"{nameof(String)} ({length})";
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as StringAttributeType);
        }

        public bool Equals(StringAttributeType other)
        {
            return other != null && Length == other.Length;
        }

        /// <summary>
        /// Uses only the type name and Length, matching Equals, so instances with equal lengths
        /// hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return HashCode.Combine(nameof(StringAttributeType), Length);
        }

        public StringAttributeType(IDocumentObject container, int length)
            : base(container)
        {
            _length = new UndoAware<int>(this, length);
        }

        /// <summary>
        /// Chains through the container constructor, so an instance with no container also gets
        /// DEFAULT_LENGTH.
        /// </summary>
        public StringAttributeType() : this(null)
        {
        }

        [UsedImplicitly]
        public StringAttributeType(IDocumentObject container)
            : this(container, DEFAULT_LENGTH)
        {
        }

        public override string GetHelpPageName()
        {
            return "attributes";
        }
    }
}
