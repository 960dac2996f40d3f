/*
 * Defines the attribute types a domain-model attribute can have. Each type supplies a data type, a
 * default value for new attributes, a user-facing description and a check for literal values.
 * AttributeTypeBase.CheckValue is the single entry point: it handles the empty string itself using
 * ValueCanBeEmpty, and hands every other string to the subclass's CheckNonEmptyValue. Types that
 * forbid empty values override ValueCanBeEmpty to false, and the rest inherit true.
 */
using System;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "AttributeTypeBaseImpl", SdkName = "DomainModels$AttributeType")]
	public abstract class AttributeTypeBase : DocumentObject<IDocumentObject>, IAttributeType
	{
		public abstract string GetDefaultDefaultValue();
		public abstract DataType GetDataType();
		public abstract string Description { get; }
		protected abstract Result CheckNonEmptyValue(string value);

		/// <summary>
		/// True unless overridden; AutoNumber and Boolean override it to false, so an empty default
		/// value fails for them.
		/// </summary>
		protected virtual bool ValueCanBeEmpty
		{
			get { return true; }
		}

		/// <summary>
		/// Only the exact empty string is intercepted here. Null and whitespace such as " " go on
		/// to CheckNonEmptyValue, so each subclass must cope with them.
		/// </summary>
		public Result CheckValue(string value)
		{
			// For a Binary type "" passes because ValueCanBeEmpty stays true, while for Boolean
			// the same input fails with this message.
			if (value == "")
				return Result.Conditional(ValueCanBeEmpty, "Value cannot be empty.");
			
			return CheckNonEmptyValue(value);
		}

		public override string ToString()
		{
			return Utility.Description.Type(this);
		}

		protected AttributeTypeBase(IDocumentObject container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}

	[ModelClass("DomainModels", "AutoNumberAttributeType", SdkName = "DomainModels$AutoNumberAttributeType")]
	[UINameAttribute("AutoNumber")]
	public sealed class AutoNumberAttributeType : IntegerAttributeTypeBase
	{
		/// <summary>
		/// An empty default is rejected, since the default value is the first number that gets
		/// generated.
		/// </summary>
		protected override bool ValueCanBeEmpty
		{
			get { return false; }
		}

		/// <summary>
		/// "1" is the smallest value that passes CheckNonEmptyValue.
		/// </summary>
		public override string GetDefaultDefaultValue()
		{
			return "1";
		}

		public override string Description
		{
			get { return "A value of type AutoNumber is an automatically generated number. The default value of the attribute determines the first number that will be generated. Each created object will have an AutoNumber that is one greater than the previous one. AutoNumbers can only be used for persistable entities as the AutoNumber value is computed in the database."; }
		}

		protected override Result CheckNonEmptyValue(string value)
		{
			// A parse failure is passed on with its message but without the int payload, so the
			// return type matches Result.
			Result<int> result = ParseValue(value);
			if (result.Failed)
				return result.WithoutValue();

			// Example: "0" parses but fails here, while "1" and "42" pass.
			return Result.Conditional(result.Value >= 1, "Value should be at least 1.");
		}

		public AutoNumberAttributeType(IDocumentObject container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}

	[ModelClass("DomainModels", "BinaryAttributeType", SdkName = "DomainModels$BinaryAttributeType")]
	[UINameAttribute("Binary")]
	public sealed class BinaryAttributeType : AttributeTypeBase
	{
		/// <summary>
		/// The empty DEFAULT_DEFAULT_VALUE is the only default that passes CheckValue for this
		/// type.
		/// </summary>
		public override string GetDefaultDefaultValue()
		{
			return StoredValue.DEFAULT_DEFAULT_VALUE;
		}

		public override DataType GetDataType()
		{
			return DataType.Binary;
		}

		public override string Description
		{
			get { return "A values of type Binary can represent, for example, the contents of a file. However, in most cases you want to use a specialization of FileDocument or Image to store file contents."; }
		}

		protected override Result CheckNonEmptyValue(string value)
		{
			// Any non-empty string fails, so a Binary attribute can only have the empty default
			// value.
			return Result.Failure("Values of type Binary cannot be written down.");
		}

		public BinaryAttributeType(IDocumentObject container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}

	[ModelClass("DomainModels", "BooleanAttributeType", SdkName = "DomainModels$BooleanAttributeType")]
	[UINameAttribute("Boolean")]
	public sealed class BooleanAttributeType : AttributeTypeBase
	{
		protected override bool ValueCanBeEmpty
		{
			get { return false; }
		}

		public override string GetDefaultDefaultValue()
		{
			return "false";
		}

		public override DataType GetDataType()
		{
			return DataType.Boolean;
		}

		public override string Description
		{
			get { return "A value of type Boolean is either true or false."; }
		}

		protected override Result CheckNonEmptyValue(string value)
		{
			// The comparison is exact and case-sensitive, so "True", " true" and "1" all fail.
			return Result.Conditional(value == "true" || value == "false", "Value must be either 'true' or 'false'.");
		}

		public BooleanAttributeType(IDocumentObject container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}

	[ModelClass("DomainModels", "DateTimeAttributeType", SdkName = "DomainModels$DateTimeAttributeType")]
	[UINameAttribute("Date and time")]
	public sealed class DateTimeAttributeType : AttributeTypeBase
	{
		/// <summary>
		/// Initial value of LocalizeDate for every new DateTime type.
		/// </summary>
		public const bool DEFAULT_LOCALIZE_DATE = true;
		private readonly UndoAware<bool> _localizeDate;

		public override string GetDefaultDefaultValue()
		{
			return StoredValue.DEFAULT_DEFAULT_VALUE;
		}

		public override DataType GetDataType()
		{
			return DataType.DateTime;
		}

		public override string Description
		{
			get { return "A value of type DateTime represents a point in time consisting of a date and a time component accurate up to milliseconds. The property 'Localize' determines whether the date will be shown to the user in their own time zone. Use non-localized dates if the time component is not relevant."; }
		}

		protected override Result CheckNonEmptyValue(string value)
		{
			// The current-date-time token is accepted as is, before any parsing.
			if (value == RuntimeTokens.CURRENT_DATE_TIME_TOKEN_EXPRESSION)
			{
				return Result.Success();
			}

			// Any exception from ParseDateTime becomes the resource failure message, including the
			// one thrown when a null value reaches Trim.
			try
			{
				ParseDateTime(value);
			}
			catch
			{
				return Result.Failure(Properties.Resources.DateTimeCheckNonEmptyValueFailedMessage);
			}

			return Result.Success();
		}

		public static DateTime ParseDateTime(string value)
		{
			// Trims surrounding whitespace, then accepts only three exact layouts: date with
			// hours, minutes and seconds; date with hours and minutes; or date only. The null
			// provider means current-culture format info is used. A value with a T separator or
			// with milliseconds matches none of the layouts and throws FormatException.
			return DateTime.ParseExact(value.Trim(), new [] { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd" }, null, System.Globalization.DateTimeStyles.None);
		}
		

		public DateTimeAttributeType(IDocumentObject container)
			: base(container)
		{
			// The flag starts at DEFAULT_LOCALIZE_DATE (true) and lives in an UndoAware wrapper
			// owned by this object, which LocalizeDate reads and writes.
			_localizeDate = new UndoAware<bool>(this, DEFAULT_LOCALIZE_DATE);
		}

		[ModelProperty("LocalizeDate", RetentionType.ModelAndExport, SdkName = "localizeDate")]
		public bool LocalizeDate
		{
			get { return _localizeDate.Value; }
			set { _localizeDate.Value = value; }
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}

	[ModelClass("DomainModels", "DecimalAttributeType", SdkName = "DomainModels$DecimalAttributeType")]
	[UINameAttribute("Decimal")]
	public sealed class DecimalAttributeType : DecimalAttributeTypeBase
	{
		public override DataType GetDataType()
		{
			return DataType.Decimal;
		}

		public override string Description
		{
			get { return "A value of type Decimal is a number with digits after the decimal point. The Decimal type can be used for calculations with high precision. Use this type to represent money, for example.\r\n\r\nNOTE: The precision in the database is limited to 20 digits before and 8 digits after the decimal point."; }
		}

		protected override Result CheckNonEmptyValue(string value)
		{
			try
			{
				// DoubleUtil.InvariantNumberFormatInfo is the format provider. Only whether
				// parsing succeeds matters; the parsed number is discarded.
				Decimal.Parse(value, DoubleUtil.InvariantNumberFormatInfo);
				return Result.Success();
			}
			catch (FormatException)
			{
				// Text that is not a number, such as "abc", lands in this branch.
				return Result.Failure(Properties.Resources.DecimalCheckNonEmptyValueFormatFailMessage);
			}
			catch (OverflowException)
			{
				// A number with 40 integer digits parses as text but exceeds the decimal range, so
				// it gets this separate message.
				return Result.Failure(Properties.Resources.DecimalCheckNonEmptyValueOverflowFail);
			}
		}

		public DecimalAttributeType(IDocumentObject container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}

	/// <summary>
	/// Adds only the help page on top of NumericAttributeTypeBase; DecimalAttributeType supplies
	/// the data type, description and value check.
	/// </summary>
	[ModelClass("DomainModels", "DecimalAttributeTypeBase", SdkName = "DomainModels$DecimalAttributeTypeBase")]
	public abstract class DecimalAttributeTypeBase : NumericAttributeTypeBase
	{
		protected DecimalAttributeTypeBase(IDocumentObject container)
			: base(container)
		{
		}

		public override string GetHelpPageName()
		{
			return "attributes";
		}
	}
}
