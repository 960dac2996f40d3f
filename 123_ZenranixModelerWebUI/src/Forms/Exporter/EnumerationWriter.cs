/*
 * Serializes enumerations to JSON as one object keyed by identifier, with each value written as an
 * array of its name followed by its caption, which the export context writes per language.
 */
namespace Zenranix.Modeler.WebUI.Forms.Exporter {

using System.Collections.Generic;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Utility;
using Zenranix.Common.Util;
using Newtonsoft.Json;

public static class EnumerationWriter {

	public static void WriteEnumerations(IEnumerable<IEnumeration> enumerations, INanoflowExportContext context, JsonWriter writer) {
		writer.WriteStartObject();
		foreach (IEnumeration enumeration in enumerations) {
			writer.WriteStartArrayProperty(enumeration.Identifier.ToString());
			enumeration.Values.ForEach(option => {
				writer.WriteStartArray();
				writer.WriteValue(option.Name);
				// The context decides which languages invoke this callback; each call writes that
				// language's caption.
				context.WriteTranslatable(writer, lang => {
					writer.WriteValue(option.CaptionText.Get(lang));
				});
				writer.WriteEndArray();
			});
			writer.WriteEndArray();
		}
		writer.WriteEndObject();
	}
}

}
