/*
 * Holds one parsed OData metadata document: its schema, the OData version derived from the
 * contract type, the raw text, the combined hash and the include references. Content and Hash
 * start as null! and are set by the reader's initializer.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Integration.DataContract.Parsers;
using Zenranix.Modeler.Integration.DataContract.Schema;

namespace Zenranix.Modeler.Integration
{
	public class ODataMetadata
	{
		public ISchema Schema { get; }
		public string Content { get; set; } = null!;
		public string Hash { get; set; } = null!;

		public ODataMetadata(ISchema schema, DataContractType contractType)
		{
			Schema = schema;
			ODataVersion = contractType.ToODataVersion();
		}

		public ODataVersion ODataVersion { get; }

		public IList<MetadataReference> MetadataReferences { get; } = new List<MetadataReference>();

		public bool? SupportsQuerySegment => Schema.SupportsQuerySegment;
	}
}
