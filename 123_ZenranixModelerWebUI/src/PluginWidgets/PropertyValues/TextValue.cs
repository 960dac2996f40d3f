// The value of a static text property of a plugin widget made for the export (the tooltip of a button), written from
// its callers: the text in the language of the export, as a plain string.
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.PluginWidgets.Export;

namespace Zenranix.Modeler.WebUI.PluginWidgets.PropertyValues;

/// <summary>
/// Writes the translation of the text for the export's language.
/// </summary>
[Zenranix.Modeler.Storage.ModelClass("PluginWidgets", "TextValue")]
public class TextValue : PropertyValue
{
	private readonly Text text;

	public TextValue(IDocumentObject container, Text text)
		: base(container)
	{
		this.text = text;
	}

	public override void Write(IJsWriter writer, IExportContext context)
	{
		writer.WriteValue(text.Get(context.LanguageCode));
	}
}
