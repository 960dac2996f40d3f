/*
 * Turns a widget XML string into a WidgetXml while validating it against a schema loaded from the
 * resource string Resources.custom_widget. Schema errors are collected during reading and reported
 * together afterwards. Read failures and schema violations both surface as WidgetFormatException
 * naming the file.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zenranix.Shared.CustomWidgets.Properties;
using System.Linq;
using System.Collections.Generic;

namespace Zenranix.Shared.CustomWidgets.Xml
{
	public class WidgetXmlParser
	{
		public WidgetXml Parse(string xmlFileName, string xmlString)
		{
			// The schema is read again on every call.
			XmlSchema widgetSchema = XmlSchema.Read(new StringReader(Resources.custom_widget), null);

			var settings = new XmlReaderSettings();
			settings.ValidationType = ValidationType.Schema;
			settings.Schemas.Add(widgetSchema);
			List<string> messages = new List<string>();
			// Registering a handler makes the reader report validation problems here instead of
			// throwing, so deserialization can run to the end; warnings are dropped and only
			// errors are kept.
			settings.ValidationEventHandler += (s, e) =>
			{
				if (e.Severity == XmlSeverityType.Error)
				{
					messages.Add(e.Message);
				}
			};

			WidgetXml widgetXml;
			try
			{
				// CRLF is replaced before lone CR so each pair becomes one newline: "a\r\nb" gives
				// "a\nb", whereas the reverse order would give "a\n\nb".
				xmlString = xmlString.Replace("\r\n", "\n").Replace("\r", "\n");
				using (StringReader stringReader = new StringReader(xmlString))
				using (var xmlReader = XmlReader.Create(stringReader, settings))
				{
					var xmlSerializer = new XmlSerializer(typeof(WidgetXml));
					widgetXml = (WidgetXml)xmlSerializer.Deserialize(xmlReader);
				}
			}
			catch (Exception e)
			{
				// Any failure, such as malformed XML, a wrong root element or a null input string,
				// is rewrapped with the file name and the original exception as the inner one.
				throw new WidgetFormatException($"Could not read XML file '{xmlFileName}'.", e);
			}

			if (messages.Any())
			{
				// Lists every collected schema error, one per line.
				throw new WidgetFormatException($"Widget XML file '{xmlFileName}' does not conform to the XML schema:" + Environment.NewLine + string.Join(Environment.NewLine, messages));
			}

			return widgetXml;
		}
	}
}
