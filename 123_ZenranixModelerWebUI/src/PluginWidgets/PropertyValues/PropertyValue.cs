/*
 * Defines the format and primitive value types a plugin widget property can carry. Each stores its
 * settings in undo-aware fields with defaults set in the constructor, and produces two outputs: a
 * Write method for client-side JSON, and an SDK form that first writes the base properties and
 * adds private fields only when onlyPublic is false. NumberFormat holds the shared digit-grouping
 * flag for the integer and decimal formats, and EnumValue resolves its key to an export value
 * through the widget type's enum definition.
 */
using System;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues
{
	[ModelClass("PluginWidgets", "PrimitiveValue")]
	public abstract class PrimitiveValue : PropertyValue
	{
		#region Model functions

		protected PrimitiveValue(PluginWidgetProperty container) : base(container)
		{
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
		}

		#endregion Model functions
	}


	[ModelClass("PluginWidgets", "DateTimeFormat")]
	public sealed class DateTimeFormat : DocumentObject<AttributeValue>
	{
		public const Forms.Common.DateFormat DEFAULT_TYPE = Forms.Common.DateFormat.Date;
		public const string DEFAULT_PATTERN = "";

		readonly UndoAware<Forms.Common.DateFormat> _type;
		readonly UndoAware<string> _pattern;

		/// <summary>
		/// Writes a JSON object whose type is the format in lower-case string form; pattern is
		/// written only for the Custom format, so other formats leave out any stored pattern.
		/// </summary>
		public void Write(JsonWriter writer)
		{
			writer.WriteStartObject();
			JsonWriterUtil.WriteProperty(writer, "type", Type.ToLowerString());
			if (Type == Forms.Common.DateFormat.Custom)
			{
				JsonWriterUtil.WriteProperty(writer, "pattern", Pattern);
			}
			writer.WriteEndObject();
		}

		#region Properties

		[ModelProperty("Type", RetentionType.Always)]
		public Forms.Common.DateFormat Type
		{
			get { return _type.Value; }
			set { _type.Value = value; }
		}

		[ModelProperty("Pattern", RetentionType.Always)]
		public string Pattern
		{
			get { return _pattern.Value; }
			set { _pattern.Value = value; }
		}

		#endregion

		#region Model functions

		public DateTimeFormat(AttributeValue container) : base(container)
		{
			// Defaults are a Date format with an empty pattern, which Write leaves out because the
			// format is not Custom.
			_type = new UndoAware<Forms.Common.DateFormat>(this, DEFAULT_TYPE);
			_pattern = new UndoAware<string>(this, DEFAULT_PATTERN);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);

			if (onlyPublic)
			{
				return;
			}

			// Unlike Write, the SDK form uses the plain enum name and always writes the pattern,
			// even when it is empty.
			writer.WritePropertyName("type");
			writer.WriteValue(Type.ToString());

			writer.WritePropertyName("pattern");
			writer.WriteValue(Pattern);
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$DateTimeFormat";
		}

		#endregion Model functions
	}


	[ModelClass("PluginWidgets", "DecimalNumberFormat")]
	public sealed class DecimalNumberFormat : NumberFormat
	{
		public const int DEFAULT_DECIMAL_PRECISION = 0;

		readonly UndoAware<int> _decimalPrecision;

		/// <summary>
		/// The client form holds both the grouping flag and the precision, e.g. {groupDigits: true,
		/// decimalPrecision: 2}.
		/// </summary>
		public override void Write(JsonWriter writer)
		{
			writer.WriteStartObject();
			JsonWriterUtil.WriteProperty(writer, "groupDigits", GroupDigits);
			JsonWriterUtil.WriteProperty(writer, "decimalPrecision", DecimalPrecision);
			writer.WriteEndObject();
		}

		#region Properties

		[ModelProperty("DecimalPrecision", RetentionType.Always)]
		public int DecimalPrecision
		{
			get { return _decimalPrecision.Value; }
			set { _decimalPrecision.Value = value; }
		}

		#endregion

		#region Model functions

		public DecimalNumberFormat(AttributeValue container) : base(container)
		{
			_decimalPrecision = new UndoAware<int>(this, DEFAULT_DECIMAL_PRECISION);
		}


		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			// The base NumberFormat already writes groupDigits, so only the precision is added
			// here.
			base.WriteSdkProperties(typeCache, writer, onlyPublic);

			if (onlyPublic)
			{
				return;
			}

			writer.WritePropertyName("decimalPrecision");
			writer.WriteValue(DecimalPrecision);
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$DecimalNumberFormat";
		}

		#endregion Model functions
	}


	[ModelClass("PluginWidgets", "EnumValue")]
	public sealed class EnumValue : PrimitiveValue
	{
		public const string DEFAULT_VALUE = "";

		readonly UndoAware<string> _value;

		public override void Write(IJsWriter writer, IExportContext context)
		{
			// Joins the keys of every enclosing widget property into a dotted path after reversing
			// the order in which they were found, e.g. keys found as [inner, outer] give
			// outer.inner.
			var qualifiedKey = context
				.FindAllContaining<PluginWidgetProperty>(this)
				.Select(property => property.Key)
				.Reverse()
				.Separated(".");

			// Looks up the enum type under that path in the containing widget's type and exports
			// the matching item's export value; First throws if no item key equals Value, so Value
			// must name an existing item.
			var enumValue = context.FindContaining<PluginWidget>(this).Type
				.GetPropertyType<PropertyTypes.EnumType>(qualifiedKey)
				.Items.First(enumItem => enumItem.Key == Value)
				.ExportValue;

			writer.WriteValue(enumValue);
		}

		#region Properties

		[ModelProperty("Value", RetentionType.Always)]
		public string Value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		#endregion

		#region Model functions

		public EnumValue(PluginWidgetProperty container) : base(container)
		{
			_value = new UndoAware<string>(this, DEFAULT_VALUE);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);

			if (onlyPublic)
			{
				return;
			}

			writer.WritePropertyName("value");
			// The SDK form keeps the raw item key, whereas Write exports the item's mapped export
			// value.
			writer.WriteValue(Value);
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$EnumValue";
		}

		#endregion Model functions
	}


	[ModelClass("PluginWidgets", "IntegerNumberFormat")]
	public sealed class IntegerNumberFormat : NumberFormat
	{
		/// <summary>
		/// The client form holds only the grouping flag, e.g. {groupDigits: false} by default.
		/// </summary>
		public override void Write(JsonWriter writer)
		{
			writer.WriteStartObject();
			JsonWriterUtil.WriteProperty(writer, "groupDigits", GroupDigits);
			writer.WriteEndObject();
		}

		public IntegerNumberFormat(AttributeValue container) : base(container)
		{
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$IntegerNumberFormat";
		}
	}


	[ModelClass("PluginWidgets", "NumberFormat")]
	public abstract class NumberFormat : DocumentObject<AttributeValue>
	{
		public const bool DEFAULT_GROUP_DIGITS = false;

		readonly UndoAware<bool> _groupDigits;

		/// <summary>
		/// Each concrete format writes its own client JSON object.
		/// </summary>
		public abstract void Write(JsonWriter writer);

		#region Properties

		[ModelProperty("GroupDigits", RetentionType.Always)]
		public bool GroupDigits
		{
			get { return _groupDigits.Value; }
			set { _groupDigits.Value = value; }
		}

		#endregion

		#region Model functions

		protected NumberFormat(AttributeValue container) : base(container)
		{
			_groupDigits = new UndoAware<bool>(this, DEFAULT_GROUP_DIGITS);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);

			if (onlyPublic)
			{
				return;
			}

			// Written here for every subclass, so subclasses add only their own fields after
			// calling the base.
			writer.WritePropertyName("groupDigits");
			writer.WriteValue(GroupDigits);
		}

		#endregion Model functions
	}
}
