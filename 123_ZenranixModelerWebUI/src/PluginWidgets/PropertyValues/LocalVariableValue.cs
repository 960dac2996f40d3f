using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Common.Expressions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets;
using Zenranix.Modeler.WebUI.Forms.Widgets.MemberWidgets.Variables;
using Zenranix.Modeler.WebUI.Forms.Widgets.Validations;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

/// <summary>
/// Writes a local-variable widget property, tagged "LocalVariableProperty", with its scope,
/// attribute type kind and optional change action, validation, formatting and editability.
/// </summary>
[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "LocalVariableValue")]
public class LocalVariableValue : PropertyValue, IHasValueDataType
{
	private readonly PrimitiveOfVariable localVariable;

	private readonly ClientAction onChange;

	private readonly WidgetValidation validation;

	private readonly FormattingInfo formattingInfo;

	/// <summary>
	/// When null, no "isEditable" entry is written.
	/// </summary>
	[CanBeNull]
	public IEnumerable<MicroflowExpression> EditabilityExpressions { get; init; }

	public LocalVariableValue(IDocumentObject container, PrimitiveOfVariable localVariable, ClientAction onChange = null, WidgetValidation validation = null, FormattingInfo formattingInfo = null)
		: base(container)
	{
		this.localVariable = localVariable;
		this.onChange = onChange;
		this.validation = validation;
		this.formattingInfo = formattingInfo;
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		// With no local variable nothing at all is written for this property.
		if (localVariable != null)
		{
			writer.WriteProperty("LocalVariableProperty", delegate(IJsObjectWriter paramWriter)
			{
				DataType valueDataType = localVariable.GetValueDataType(this);
				// The null-conditionals let "scope" be written as null when the variable has no
				// source.
				paramWriter.Property("scope").WriteValue(localVariable?.Source?.GetExportId(context));
				paramWriter.Property("type").WriteValue(valueDataType.GetMatchingAttributeTypeKind().ToString());
				// The enumeration id is only written for enumeration types, so a client sees it
				// only when needed.
				if (valueDataType.IsEnumeration)
				{
					paramWriter.Property("enumerationId").WriteValue(valueDataType.EnumerationId.ToString());
				}
				onChange?.WriteProperties(paramWriter.JsonProperty("onChange"), context);
				validation?.Write(paramWriter.JsonProperty("validation"), context);
				if (formattingInfo != null)
				{
					FormatterConfigValue.Write(formattingInfo, paramWriter.Property("formatting"), context);
				}
				if (EditabilityExpressions != null)
				{
					ParameterisedExpressionWriter.Write(EditabilityExpressions, paramWriter.JsonProperty("isEditable"), context);
				}
			});
		}
	}

	/// <summary>
	/// Throws if the local variable is null, unlike Write, which skips that case.
	/// </summary>
	DataType IHasValueDataType.GetValueDataType()
	{
		return localVariable.GetValueDataType(this);
	}
}

/// <summary>
/// Writes a formatting as the formatter config of a plug-in widget property, under the names
/// FormattingInfo.ToClientConfig gives them; the client applies the settings of its value's type.
/// </summary>
internal static class FormatterConfigValue
{
	public static void Write(FormattingInfo formattingInfo, IJsWriter writer, IExportContext context)
	{
		writer.WriteObject(objWriter =>
		{
			objWriter.Property("decimalPrecision").WriteValue(formattingInfo.DecimalPrecision);
			objWriter.Property("groupDigits").WriteValue(formattingInfo.GroupDigits);
			objWriter.Property("dateFormat").WriteValue(formattingInfo.DateFormat.ToString().ToLowerInvariant());
			if (formattingInfo.DateFormat == DateFormat.Custom)
				objWriter.Property("datePattern").WriteValue(formattingInfo.CustomDateFormat?.Get(context.LanguageCode) ?? "");
			objWriter.Property("enumFormat").WriteValue(formattingInfo.EnumFormat.ToString().ToLowerInvariant());
		});
	}
}

/// <summary>
/// The value of the widget that registers the local variables of a page or snippet (PluginWidgetBuilder.
/// WithRegisterLocalVariables, the web and native page writers): the variables as an array, each under the export id
/// that the widgets reading it name as their scope (LocalVariableValue), with its name and attribute type kind (and the
/// enumeration for an enumeration), its default value expression when it has one, and whether the widgets may not
/// change it.
/// </summary>
[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "LocalVariablesValue")]
public sealed class LocalVariablesValue : PropertyValue
{
	private readonly IEnumerable<Zenranix.Modeler.WebUI.Pages.LocalVariable> variables;

	private readonly bool readOnly;

	public LocalVariablesValue(IDocumentObject container, IEnumerable<Zenranix.Modeler.WebUI.Pages.LocalVariable> variables, bool readOnly)
		: base(container)
	{
		this.variables = variables;
		this.readOnly = readOnly;
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		writer.WriteArray(arrayWriter =>
		{
			foreach (var variable in variables)
			{
				arrayWriter.Element().WriteObject(variableWriter =>
				{
					variableWriter.Property("id").WriteValue(context.GetExportID(variable));
					variableWriter.Property("name").WriteValue(variable.Name);
					variableWriter.Property("type").WriteValue(variable.Type.GetMatchingAttributeTypeKind().ToString());
					if (variable.Type.IsEnumeration)
					{
						variableWriter.Property("enumerationId").WriteValue(variable.Type.EnumerationId.ToString());
					}
					if (variable.DefaultValue != null)
					{
						ParameterisedExpressionWriter.Write(variable.DefaultValue, variableWriter.JsonProperty("defaultValue"), context);
					}
					variableWriter.Property("readOnly").WriteValue(readOnly);
				});
			}
		});
	}
}
