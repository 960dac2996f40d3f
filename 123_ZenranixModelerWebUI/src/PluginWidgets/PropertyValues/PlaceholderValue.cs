/*
 * Writes a placeholder as a plug-in widget property. For a native export it is a raw call to the
 * function ExportName names; otherwise it is a PlaceholderProperty carrying the placeholder
 * identifier's full name.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Widgets.FormCalls;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "PlaceholderValue")]
public class PlaceholderValue : PropertyValue
{
	private readonly Placeholder value;

	public PlaceholderValue(IDocumentObject container, Placeholder value)
		: base(container)
	{
		this.value = value;
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		if (context is NativeExportContext)
		{
			writer.WriteRawJs(ExportName(value.Name) + "()");
		}
		else
		{
			writer.WriteProperty("PlaceholderProperty", delegate(IJsObjectWriter paramsWriter)
			{
				paramsWriter.Property("id").WriteValue(value.Identifier.FullName);
			});
		}
	}

	/// <summary>
	/// For a placeholder named Main this gives placeholder$Main, the function the native branch
	/// calls.
	/// </summary>
	public static string ExportName(string placeholderName)
	{
		return "placeholder$" + placeholderName;
	}
}
