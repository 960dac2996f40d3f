/*
 * Writes a plug-in widget's selection property: its selection type, the id of the data source it
 * selects from, and its change action when that action does something.
 */
using Zenranix.ModelSDK.CustomWidgets;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "SelectionValue")]
public class SelectionValue : PropertyValue, IActionContainer
{
	private readonly CustomWidgetSelectionType selectionType;

	private readonly string dataSourceId;

	private readonly ClientAction onChange;

	private readonly ActionConfig onChangeConfig;

	public SelectionValue(IDocumentObject container, CustomWidgetSelectionType selectionType, string dataSourceId, ClientAction onChange)
		: base(container)
	{
		this.selectionType = selectionType;
		this.dataSourceId = dataSourceId;
		this.onChange = onChange;
		// The config is looked up once, from the action's own container, while the value is built.
		// GetActionConfig below returns that stored config whichever action it is asked about.
		onChangeConfig = onChange.Container.GetActionConfig(onChange);
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		writer.WriteProperty("SelectionProperty", delegate(IJsObjectWriter paramWriter)
		{
			paramWriter.Property("selectionType").WriteValue(selectionType.ToString());
			paramWriter.Property("dataSourceId").WriteValue(dataSourceId);
			// A DoNothingClientAction writes no onChange key at all.
			if (!(onChange is DoNothingClientAction))
			{
				onChange.WriteProperties(paramWriter.JsonProperty("onChange"), context);
			}
		});
	}

	ActionConfig IActionContainer.GetActionConfig(ClientAction clientAction)
	{
		return onChangeConfig;
	}
}
