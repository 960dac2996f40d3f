/*
 * Writes a list action property that opens a page for an object from the plug-in widget holding
 * this value. The action's argument map binds the page's single parameter to that widget's export
 * id. The page settings are embedded as the action's config, next to the id of the data source the
 * list draws from.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;
using Newtonsoft.Json;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "OpenGotoPageActionValue")]
internal class OpenGotoPageActionValue : PropertyValue
{
	private readonly PageSettings pageSettings;

	private readonly string dataSourceId;

	public OpenGotoPageActionValue(IDocumentObject container, PageSettings pageSettings, string dataSourceId)
		: base(container)
	{
		this.pageSettings = pageSettings;
		this.dataSourceId = dataSourceId;
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		writer.WriteProperty("ListActionProperty", delegate(IJsObjectWriter paramsWriter)
		{
			paramsWriter.Property("action").WriteObject(delegate(IJsObjectWriter propWriter)
			{
				propWriter.Property("type").WriteValue("openPage");
				propWriter.Property("argMap").WriteObject(delegate(IJsObjectWriter argWriter)
				{
					// The argument key is "param$" followed by the one parameter the page settings
					// report for their page.
					argWriter.Property("param$" + pageSettings.GetSingleParameter()).WriteObject(delegate(IJsObjectWriter pageArgWriter)
					{
						// The widget named here is the PluginWidget that
						// DocumentObjectUtil.FindContaining locates for this value.
						pageArgWriter.Property("widget").WriteValue(context.GetExportID(DocumentObjectUtil.FindContaining<PluginWidget>(this)));
						paramsWriter.Property("source").WriteValue("object");
					});
				});
				paramsWriter.Property("disabledDuringExecution").WriteValue(value: false);
				JsonWriter jsonWriter = propWriter.JsonProperty("config");
				// WriteProperties is handed an already opened object, so the start and end calls
				// around it frame its output as the config value.
				jsonWriter.WriteStartObject();
				pageSettings.WriteProperties(jsonWriter, context);
				jsonWriter.WriteEndObject();
			});
			paramsWriter.JsonProperty("abortOnServerValidation").WriteValue(value: false);
			paramsWriter.JsonProperty("dataSourceId").WriteValue(dataSourceId);
		});
	}
}
