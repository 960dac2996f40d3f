using System.IO;
using System.Linq;
using Microsoft.Data.Edm.Csdl;

namespace Zenranix.Modeler.Integration.DataContract.Parsers.OData
{
	// inside the namespace, so that these V3 types come before the like-named ones of Zenranix.Modeler.Integration
	using Zenranix.Modeler.Integration.DataContract.Parsers.OData.V3;

	internal static class ODataMetadataReaderV3
	{
		public static EdmxModelV3 Read(string content)
		{
			using (var stringReader = new StringReader(content))
			using (var xmlReader = System.Xml.XmlReader.Create(stringReader))
			{
				// All parse errors are joined, one per line, into a single exception.
				if (!EdmxReader.TryParse(xmlReader, out var model, out var errors))
				{
					throw new ParseException(string.Join(System.Environment.NewLine, errors.Select(err => err.ErrorMessage).ToArray()));
				}
				return new EdmxModelV3(model);
			}
		}
	}
}
