// The values of the simple plugin widget property kinds (string, numeric, boolean, dynamic text, attribute), written from their callers: the property type registry pairs each XType with its XValue.
using Newtonsoft.Json;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.Texts;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Zenranix.Modeler.WebUI.PluginWidgets.PropertyTypes;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues
{
	/// <summary>
	/// A text, written as a plain string.
	/// </summary>
	[ModelClass("PluginWidgets", "StringValue")]
	public sealed class StringValue : PrimitiveValue
	{
		public const string DEFAULT_VALUE = "";

		readonly UndoAware<string> _value;

		public StringValue(PluginWidgetProperty container) : base(container)
		{
			_value = new UndoAware<string>(this, DEFAULT_VALUE);
		}

		public StringValue(PluginWidgetProperty container, string value) : this(container)
		{
			Value = value;
		}

		[ModelProperty("Value", RetentionType.Always)]
		public string Value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		public override void Write(IJsWriter writer, IExportContext context)
		{
			writer.WriteValue(Value);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
			if (onlyPublic)
			{
				return;
			}
			writer.WritePropertyName("value");
			writer.WriteValue(Value);
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$StringValue";
		}
	}


	/// <summary>
	/// A whole number; a new value starts at the minimum its type allows.
	/// </summary>
	[ModelClass("PluginWidgets", "NumericValue")]
	public sealed class NumericValue : PrimitiveValue
	{
		readonly UndoAware<int> _value;

		public NumericValue(PluginWidgetProperty container, NumericType type) : base(container)
		{
			_value = new UndoAware<int>(this, type?.Minimum ?? 0);
		}

		[ModelProperty("Value", RetentionType.Always)]
		public int Value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		public override void Write(IJsWriter writer, IExportContext context)
		{
			writer.WriteValue(Value);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
			if (onlyPublic)
			{
				return;
			}
			writer.WritePropertyName("value");
			writer.WriteValue(Value);
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$NumericValue";
		}
	}


	/// <summary>
	/// A yes/no value.
	/// </summary>
	[ModelClass("PluginWidgets", "BooleanValue")]
	public sealed class BooleanValue : PrimitiveValue
	{
		public const bool DEFAULT_VALUE = false;

		readonly UndoAware<bool> _value;

		public BooleanValue(PluginWidgetProperty container) : base(container)
		{
			_value = new UndoAware<bool>(this, DEFAULT_VALUE);
		}

		[ModelProperty("Value", RetentionType.Always)]
		public bool Value
		{
			get { return _value.Value; }
			set { _value.Value = value; }
		}

		public override void Write(IJsWriter writer, IExportContext context)
		{
			writer.WriteValue(Value);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
			if (onlyPublic)
			{
				return;
			}
			writer.WritePropertyName("value");
			writer.WriteValue(Value);
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$BooleanValue";
		}
	}


	/// <summary>
	/// A text template with parameters, filled in on the client (the caption of a dynamic text).
	/// It is written as a TextTemplateProperty: the template in the export language and its
	/// parameters, each an attribute path or an expression.
	/// </summary>
	[ModelClass("PluginWidgets", "DynamicTextValue")]
	public sealed class DynamicTextValue : PrimitiveValue
	{
		readonly UndoAware<ClientTemplate> _value;

		public DynamicTextValue(PluginWidgetProperty container) : base(container)
		{
			_value = new UndoAware<ClientTemplate>(this, null);
		}

		[ModelProperty("Value", RetentionType.Owned)]
		public ClientTemplate Value
		{
			get { return _value.Value; }
			set
			{
				_value.Value = value;
				if (value != null)
					value.Container = this;
			}
		}

		public override void Write(IJsWriter writer, IExportContext context)
		{
			if (Value == null)
			{
				writer.WriteNull();
				return;
			}
			writer.WriteProperty("TextTemplateProperty", paramWriter =>
			{
				paramWriter.Property("template").WriteValue(Value.TemplateText?.Get(context.LanguageCode) ?? "");
				paramWriter.Property("parameters").WriteArray(arrayWriter =>
				{
					foreach (var parameter in Value.Parameters)
					{
						var parameterWriter = arrayWriter.Element();
						if (parameter.Expression != null)
							parameterWriter.WriteValue(parameter.Expression.ToString());
						else if (parameter.AttributePath != null)
							parameterWriter.WriteValue(parameter.AttributePath.ToString());
						else
							parameterWriter.WriteNull();
					}
				});
			});
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$DynamicTextValue";
		}
	}


	/// <summary>
	/// An attribute of the context object, with the format its value is shown in (a date format
	/// or a number format, for the attribute types that have one).
	/// </summary>
	[ModelClass("PluginWidgets", "AttributeValue")]
	public sealed class AttributeValue : PrimitiveValue
	{
		readonly UndoAware<AttributePath> _attributePath;
		readonly UndoAware<DateTimeFormat> _dateTimeFormat;
		readonly UndoAware<NumberFormat> _numberFormat;

		public AttributeValue(PluginWidgetProperty container) : base(container)
		{
			_attributePath = new UndoAware<AttributePath>(this, null);
			_dateTimeFormat = new UndoAware<DateTimeFormat>(this, null);
			_numberFormat = new UndoAware<NumberFormat>(this, null);
		}

		[ModelProperty("AttributeRef", RetentionType.Model, Optional = true)]
		public AttributePath AttributePath
		{
			get { return _attributePath.Value; }
			set { _attributePath.Value = value; }
		}

		[ModelProperty("DateTimeFormat", RetentionType.Owned, Optional = true)]
		public DateTimeFormat DateTimeFormat
		{
			get { return _dateTimeFormat.Value; }
			set { _dateTimeFormat.Value = value; }
		}

		[ModelProperty("NumberFormat", RetentionType.Owned, Optional = true)]
		public NumberFormat NumberFormat
		{
			get { return _numberFormat.Value; }
			set { _numberFormat.Value = value; }
		}

		/// <summary>
		/// Written as an AttributeProperty: the attribute's path and, when set, its format.
		/// </summary>
		public override void Write(IJsWriter writer, IExportContext context)
		{
			if (AttributePath == null)
			{
				writer.WriteNull();
				return;
			}
			writer.WriteProperty("AttributeProperty", paramWriter =>
			{
				paramWriter.Property("attribute").WriteValue(AttributePath.ToString());
				if (DateTimeFormat != null)
					DateTimeFormat.Write(paramWriter.JsonProperty("dateFormat"));
				if (NumberFormat != null)
					NumberFormat.Write(paramWriter.JsonProperty("numberFormat"));
			});
		}

		protected override string GetSdkTypeName()
		{
			return "PluginWidgets$AttributeValue";
		}
	}
}
