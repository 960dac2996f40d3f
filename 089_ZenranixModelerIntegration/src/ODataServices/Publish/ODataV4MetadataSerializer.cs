/*
 * Serializes an EdmModel to an indented OData CSDL XML string. The model is written into a memory
 * stream as UTF-8 without a byte order mark. The XML is then reloaded, and every Scale attribute
 * equal to "Variable" on a Property element is rewritten to "variable" before it is saved again.
 * If CsdlWriter cannot write the model, an empty string is returned instead of XML.
 */
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Utility;
using Microsoft.OData.Edm;
using Microsoft.OData.Edm.Csdl;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
	[Service]
	internal class ODataV4MetadataSerializer : IODataV4MetadataSerializer
	{
		private static readonly XmlWriterSettings xmlWriterSettings = new XmlWriterSettings {
			Indent = true
		};

		public string Serialize(EdmModel edmModel)
		{
			// Passing false omits the byte order mark, so the decoded string does not begin with
			// one.
			var encoding = new UTF8Encoding (false);

			var memoryStream = new System.IO.MemoryStream ();

			bool written;
			// The XmlWriter is disposed before the stream is read, which flushes its output into
			// memoryStream.
			using (var xmlWriter = XmlWriter.Create(new System.IO.StreamWriter(memoryStream, encoding), xmlWriterSettings))
			{
				written = CsdlWriter.TryWriteCsdl(
					edmModel,
					xmlWriter,
					CsdlTarget.OData,
					out var errors
				);
			}

			if (! written) {
				// An empty string stands for any failed write.
				return "";
			}

			var memoryStreamSingleCasedScaleIsVariable = RewriteScaleIsVariableToLowerCase (memoryStream, encoding);

			return encoding.GetString(memoryStreamSingleCasedScaleIsVariable.ToArray ());
		}

		// Writing the CSDL creates an intermediate format where
		// homogenous EDM names are used here and there. OData
		// uses different cnamings, and so, we need to patch them
		// in separately
		private static System.IO.MemoryStream RewriteScaleIsVariableToLowerCase (
			System.IO.Stream input,
			System.Text.Encoding encoding
		)
		{
			input.Flush ();
			// Rewinding is required because writing left the position at the end, and Load would
			// otherwise read nothing.
			input.Position = 0;

			// The query keeps only an exact, case-sensitive "Variable", so a value already in
			// lowercase is left as it is.
			var document = XElement.Load (input);

			// The OData EDM expects the "Scale" value "variable" in lowercase
			document
				.Descendants (XName.Get ("DataServices", "http://docs.oasis-open.org/odata/ns/edmx"))
				.SelectMany (
					dataServices => dataServices.Descendants (
						XName.Get ("Schema", "http://docs.oasis-open.org/odata/ns/edm")
					),
					(dataServices, schema) => (dataServices, schema)
				)
				.SelectMany (
					a => a.dataServices.Descendants (
						XName.Get ("EntityType", "http://docs.oasis-open.org/odata/ns/edm")
					),
					(a, entityType) => (a.dataServices, a.schema, entityType)
				)
				.SelectMany (
					a => a.dataServices.Descendants (
						XName.Get ("Property", "http://docs.oasis-open.org/odata/ns/edm")
					),
					(a, property) => (a.dataServices, a.schema, a.entityType, property)
				)
				.Where (a => a.property.Attribute ("Scale")?.Value == "Variable")
				.Select (a => a.property.Attribute ("Scale"))
				.ForEach (s => s.Value = "variable");

			var output = new System.IO.MemoryStream ();
			// Disposing the writer closes output, but MemoryStream.ToArray still works on a closed
			// stream, which Serialize relies on.
			using (var memoryStreamWriter = new System.IO.StreamWriter (output, encoding)) {
				document.Save (memoryStreamWriter);
				return output;
			}
		}
	}
}
