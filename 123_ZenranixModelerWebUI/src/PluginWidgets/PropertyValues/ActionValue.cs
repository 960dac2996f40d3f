// The value of an action property of a plugin widget made for the export (the on-click action of a button), written
// from its callers: the action writes itself as its container's action, as a selection's change action does.
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Actions;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

/// <summary>
/// Writes an "ActionProperty" holding the action; a do-nothing action is written as no action.
/// </summary>
[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "ActionValue")]
public class ActionValue : PropertyValue
{
	private readonly ClientAction action;

	public ActionValue(IDocumentObject container, ClientAction action)
		: base(container)
	{
		this.action = action;
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		writer.WriteProperty("ActionProperty", delegate(IJsObjectWriter paramWriter)
		{
			if (!(action is DoNothingClientAction))
			{
				action.WriteProperties(paramWriter.JsonProperty("action"), context);
			}
		});
	}
}
