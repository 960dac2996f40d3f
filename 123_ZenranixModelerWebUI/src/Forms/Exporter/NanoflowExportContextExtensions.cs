using Newtonsoft.Json;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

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

		/// <summary>
		/// The nanoflow writers' form of it (property name, writer, text).
		/// </summary>
		public static void WriteTextTemplate(this INanoflowExportContext context, string propertyName, JsonWriter writer, Text text)
		{
			context.WriteTranslatableProperty(propertyName, text, writer);
		}

		/// <summary>
		/// Writes the template per language as the expression that fills its placeholders with its
		/// parameters, so the client builds the text at run time (as the log message of writeLog).
		/// </summary>
		public static void WriteTextTemplate(this INanoflowExportContext context, string propertyName, JsonWriter writer, TextTemplate template)
		{
			var expressionWriter = Zenranix.Modeler.Utility.DIContainer.ServiceLocator.ObsoleteResolve<IExpressionWriter>();
			writer.WritePropertyName(propertyName);
			context.WriteTranslatable(writer, languageCode =>
				expressionWriter.Write(Zenranix.Modeler.Microflows.TemplateUtil.CreateMicroflowExpression(template, template?.TextText?.Get(languageCode) ?? ""), writer));
		}
	}
}
