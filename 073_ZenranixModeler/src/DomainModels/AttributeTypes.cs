/*
 * Defines the attribute types a domain model attribute can have: enumeration, hashed string,
 * integer, long and string, plus shared numeric and integer bases and an abstract value type base.
 * Each type reports its data type, a default default value and a description, and checks candidate
 * values in a CheckNonEmptyValue override. State that can be undone, namely the enumeration
 * reference and the string length, lives in UndoAware wrappers created in the constructors and is
 * exposed to the model through ModelProperty-marked properties. Assigning a new enumeration
 * through EnumerationId also tells the containing domain model that its API changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Zenranix.Common;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Util = Zenranix.Modeler.Utility.Util;

namespace Zenranix.Modeler.DomainModels 
{
   [UINameAttribute("Enumeration")]
   [ModelClassAttribute("DomainModels", "EnumerationAttributeType", SdkName = "DomainModels$EnumerationAttributeType")]
   public sealed class EnumerationAttributeType : AttributeTypeBase, IHasUsages {
      /// <summary>
      /// Holds the referenced enumeration in an undo-aware wrapper; the constructor and the
      /// EnumerationIdStorage setter both reject null before writing it.
      /// </summary>
      private readonly UndoAware<EnumerationIdentifier> _enumerationId;

      public EnumerationIdentifier EnumerationId {
         get {
            return EnumerationIdStorage;
         }
         // Writes through EnumerationIdStorage so the null check applies, then asks the nearest
         // containing domain model to raise its API-changed notification; with no containing model
         // the null-conditional skips the call.
         set {
            EnumerationIdStorage = value;
            DocumentObjectUtil.FindContaining<IDomainModel>(this)?.RaiseApiChanged();
         }
      }

      public override string GetDefaultDefaultValue() {
         return "";
      }

      /// <summary>
      /// A missing reference yields Unknown; otherwise the data type is derived from the
      /// enumeration identifier.
      /// </summary>
      public override DataType GetDataType() {
         if (EnumerationId == null) {
            return DataType.Unknown;
         }
          
         return DataType.FromEnumerationId(EnumerationId);
      }

      public override string Description
      {
         get
         {
            return "A value of type Enumeration is one of the values of the selected enumeration.";
         }
      }

      /// <summary>
      /// Accepts the value when the enumeration does not resolve in the project, and otherwise only
      /// when it equals the Name of one of its values by ordinal, case-sensitive string equality,
      /// e.g. with values Red and Green, "Red" passes and "red" fails.
      /// </summary>
      protected override Result CheckNonEmptyValue(string value)
      {
         var enumeration = GetProject().Resolve(EnumerationId);
         return Result.Conditional(enumeration == null || enumeration.Values.Any(v => v.Name == value),
            "Value must be empty or one of the enumeration values.");
      }

      /// <summary>
      /// Returns an empty sequence instead of null when the reference does not resolve, so
      /// HasEnumerationValue can enumerate without a check.
      /// </summary>
      public IEnumerable<IEnumerationValue> GetEnumerationValues() {
         var enumeration = GetProject().Resolve(EnumerationId);
         return enumeration == null ? Enumerable.Empty<IEnumerationValue>() : enumeration.Values;
      }

      public bool HasEnumerationValue(string enumValueName) {
         return GetEnumerationValues().Any(v => v.Name == enumValueName);
      }

      public override string ToString() {
         return $"Enumeration '{EnumerationId.Name}'";
      }

      /// <summary>
      /// Throws for a null identifier before the wrapper is created, which establishes the non-null
      /// rule the other members rely on.
      /// </summary>
      public EnumerationAttributeType(IDocumentObject container, [NotNull] EnumerationIdentifier enumerationId) : base(container) 
      {
         if (enumerationId == null) {
            throw new ArgumentNullException("enumerationId");
         }
         _enumerationId = new UndoAware<EnumerationIdentifier>(this, enumerationId);
      }
      #pragma warning disable 169
      /// <summary>
      /// Lets the object be built from a container alone by parsing an identifier from a fixed
      /// string, so the non-null rule still holds.
      /// </summary>
      [UsedImplicitly]
      private EnumerationAttributeType(IDocumentObject container) : this(container, NamedDocumentIdentifier<EnumerationIdentifier, IEnumeration>.FromString("dummy.enum")) {}
      #pragma warning restore 169

      /// <summary>
      /// Model-facing storage for the reference; writing here directly does not raise the
      /// API-changed notification that the public setter raises.
      /// </summary>
      [ModelProperty("Enumeration", RetentionType.Regular, SdkName = "enumeration", IsPublic = true)]
      private EnumerationIdentifier EnumerationIdStorage {
         get {
            return _enumerationId.Value;
         }
         set {
            if (value == null) {
               throw new ArgumentNullException("value");
            }
            _enumerationId.Value = value;
         }
      }

      /// <summary>
      /// Records the enumeration reference as a usage labelled "Enumeration", so usage lookups find
      /// this attribute type.
      /// </summary>
      public void CollectUsages(UsagesInfo usages) {
         usages.AddUsage(this, EnumerationIdStorage, "Enumeration");
      }

      public override string GetHelpPageName() {
         return "attributes";
      }
   }

   [UINameAttribute("Hashed string")]
   [ModelClassAttribute("DomainModels", "HashedStringAttributeType", SdkName = "DomainModels$HashedStringAttributeType")]
   public sealed class HashedStringAttributeType : AttributeTypeBase {

      public override string GetDefaultDefaultValue() {
         return "";
      }

      public override DataType GetDataType() {
         return DataType.String;
      }

      public override string Description
      {
         get
         {
            return "A value of a HashString is a hashed value of a text. Hashing is a one-way process to safely store passwords. The hash algorithm can be selected in the app settings.";
         }
      }

      /// <summary>
      /// Hashed strings reject only token expressions; no length limit is applied here.
      /// </summary>
      protected override Result CheckNonEmptyValue(string value) {
         return value.IsTokenExpression() ? Result.Failure("Value cannot be a token.") : Result.Success();
      }

      public HashedStringAttributeType(IDocumentObject container) : base(container) {}

      public override string GetHelpPageName() {
         return "attributes";
      }
   }

   [UINameAttribute("Integer")]
   [ModelClassAttribute("DomainModels", "IntegerAttributeType", SdkName = "DomainModels$IntegerAttributeType")]
   public sealed class IntegerAttributeType : IntegerAttributeTypeBase
   {
      public override string Description
      {
         get
         {
            return "A value of type Integer is a positive or negative number without decimals. The maximum value that can be represented is +/-2147483647. Use Long if you need to represent larger numbers.";
         }
      }

      /// <summary>
      /// Valid exactly when ParseValue succeeds; WithoutValue drops the parsed number and keeps
      /// only success or the error.
      /// </summary>
      protected override Result CheckNonEmptyValue(string value) {
         return ParseValue(value).WithoutValue();
      }

      public IntegerAttributeType(IDocumentObject container) : base(container) {}

      public override string GetHelpPageName() {
         return "attributes";
      }
   }

   [ModelClassAttribute("DomainModels", "IntegerAttributeTypeBase", SdkName = "DomainModels$IntegerAttributeTypeBase")]
   public abstract class IntegerAttributeTypeBase : NumericAttributeTypeBase {

      public sealed override DataType GetDataType() {
         return DataType.Integer;
      }

      /// <summary>
      /// int.Parse uses the current culture; a FormatException yields a message that reads "empty
      /// or a whole number" when ValueCanBeEmpty is set, and an OverflowException, e.g. for
      /// "2147483648", yields "Value too large.".
      /// </summary>
      protected Result<int> ParseValue(string value) {
         try {
            return Result.Success(int.Parse(value));
         } 
         catch (FormatException) {
            return Result.Failure<int>("Value should be {0}a whole number.", ValueCanBeEmpty ? "empty or " : "");
         }
         catch (OverflowException) {
            return Result.Failure<int>("Value too large.");
         }
      }

      protected IntegerAttributeTypeBase(IDocumentObject container) : base(container) {}

      public override string GetHelpPageName() {
         return "attributes";
      }
   }

   [UINameAttribute("Long")]
   [ModelClassAttribute("DomainModels", "LongAttributeType", SdkName = "DomainModels$LongAttributeType")]
   public sealed class LongAttributeType : IntegerAttributeTypeBase
   {
      /// <summary>
      /// TryParse success on a long accepts the value, so "3000000000", which overflows int,
      /// passes; on failure ParseValue runs only to produce the error, giving the whole-number
      /// message for text and "Value too large." for numbers beyond long range.
      /// </summary>
      protected override Result CheckNonEmptyValue(string value) {
         long parsed;
         if (long.TryParse(value, out parsed)) {
            return Result.Success();
         }
         return ParseValue(value).WithoutValue();
      }

      public override string Description
      {
         get
         {
            return "A value of type Long is a positive or negative number without decimals. The maximum value that can be represented is very large (18 digits).";
         }
      }

      public LongAttributeType(IDocumentObject container) : base(container) {}

      public override string GetHelpPageName() {
         return "attributes";
      }
   }

   [ModelClassAttribute("DomainModels", "NumericAttributeTypeBase", SdkName = "DomainModels$NumericAttributeTypeBase")]
   public abstract class NumericAttributeTypeBase : AttributeTypeBase {

      /// <summary>
      /// Numeric types default to "0", while the string-like types in this file default to the
      /// empty string.
      /// </summary>
      public override string GetDefaultDefaultValue() {
         return "0";
      }

      protected NumericAttributeTypeBase(IDocumentObject container) : base(container) {}

      public override string GetHelpPageName() {
         return "attributes";
      }
   }

   [UINameAttribute("String")]
   [ModelClassAttribute("DomainModels", "StringAttributeType", SdkName = "DomainModels$StringAttributeType")]
   public sealed class StringAttributeType : AttributeTypeBase, ICheckable {
      /// <summary>
      /// A Length equal to this value means no maximum; any positive Length caps the character
      /// count.
      /// </summary>
      public const int UNLIMITED_LENGTH = 0;
      public const int DEFAULT_LENGTH = 200;

      /// <summary>
      /// Undo-aware length; the setter accepts negative values, which only Check reports.
      /// </summary>
      private readonly UndoAware<int> _length;

      public bool HasUnlimitedLength {
         get { return Length == UNLIMITED_LENGTH; }
      }

      public override string GetDefaultDefaultValue() {
         return "";
      }

      public override DataType GetDataType() {
         return DataType.String;
      }

      public override string Description
      {
         get
         {
            return "A value of type String is a text containing letters, spaces, numbers and other characters.";
         }
      }

      /// <summary>
      /// Compares against string.Length in UTF-16 code units: with Length 5, "abcdef" fails while
      /// "abcde" goes on to the token check; unlimited length skips the comparison.
      /// </summary>
      protected override Result CheckNonEmptyValue(string value) {
         if (!HasUnlimitedLength && value.Length > Length) {
            return Result.Failure("Value is longer than maximum length.");
         }
         return value.IsTokenExpression() ? Result.Failure("Value cannot be a token.") : Result.Success();
      }

      /// <summary>
      /// Reports an error for negative Length only; zero is valid because it means unlimited.
      /// </summary>
      public void Check(IProblems problems) {
         if (Length < 0) {
            problems.AddError(ProblemDescriptions.CE0151__LENGTH_SHOULD_BE_GREATER_THAN_OR_EQUAL_TO_ZERO).At(this);
         }
      }

      /// <summary>
      /// E.g. Length 0 gives "String (unlimited)" and Length 200 gives "String (200)".
      /// </summary>
      public override string ToString() {
         string lengthString = Length == UNLIMITED_LENGTH ? "unlimited" : Length.ToString();
         return $"String ({lengthString})";
      }

      public StringAttributeType(IDocumentObject container, int length) : base(container) {
         _length = new UndoAware<int>(this, length);
      }

      #pragma warning disable 169
      /// <summary>
      /// The container-only constructor starts at DEFAULT_LENGTH, 200.
      /// </summary>
      [UsedImplicitly]
      public StringAttributeType(IDocumentObject container) : this(container, DEFAULT_LENGTH) {}
      #pragma warning restore 169

      [ModelProperty("Length", RetentionType.Regular, SdkName = "length")]
      public int Length {
         get { return _length.Value; }
         set { _length.Value = value; }
      }

      public override string GetHelpPageName() {
         return "attributes";
      }
   }

   /// <summary>
   /// Base for types contained in an Attr: subclasses must implement Check, and the sortable,
   /// filterable and deletable flags default to true unless overridden.
   /// </summary>
   [ModelClassAttribute("DomainModels", "ValueType", SdkName = "DomainModels$ValueType")]
   public abstract class ValueType : DocumentObject<Attr>, ICheckable {
      protected ValueType(Attr container) : base(container) { }

      public abstract void Check(IProblems problems);

      public virtual bool IsSortable { get; } = true;

      public virtual bool IsFilterable { get; } = true;

      public virtual bool CanDeleteFromModel { get; } = true;

      public override string GetHelpPageName() {
         return "attributes";
      }
   }
}
