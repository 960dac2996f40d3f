// The value of an icon property of a plugin widget made for the export (the icon of a button), written from its
// callers: the icon writes itself as the object the client reads.
using Zenranix.Modeler.Common;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Icons;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

/// <summary>
/// Writes an "IconProperty" holding the icon (a glyph, an image or an icon of a collection).
/// </summary>
[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "IconValue")]
public class IconValue : PropertyValue
{
	private readonly Icon icon;

	public IconValue(IDocumentObject container, Icon icon)
		: base(container)
	{
		this.icon = icon;
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		writer.WriteProperty("IconProperty", delegate(IJsObjectWriter paramWriter)
		{
			icon.WriteExportObject(paramWriter.JsonProperty("icon"), context);
		});
	}
}
