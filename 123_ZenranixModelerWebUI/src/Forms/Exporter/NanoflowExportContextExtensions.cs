using Newtonsoft.Json;
using Zenranix.Modeler.Texts;

namespace Zenranix.Modeler.WebUI.Forms.Exporter
{
	/// <summary>
	/// Writing a translated text as a property of the exported object, as the widgets and the native
	/// writers call it.
	/// </summary>
	public static class NanoflowExportContextExtensions
	{
		/// <summary>
		/// Writes the property with the text in each language; a missing text gives empty strings.
		/// </summary>
		public static void WriteTranslatableProperty(this INanoflowExportContext context, string propertyName, Text text, JsonWriter writer)
		{
			writer.WritePropertyName(propertyName);
			context.WriteTranslatable(writer, languageCode => writer.WriteValue(text?.Get(languageCode) ?? ""));
		}
	}
}
