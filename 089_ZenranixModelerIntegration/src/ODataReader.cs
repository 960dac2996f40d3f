using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Integration.ODataServices.Consume;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Reads a schema from stored contract text, include texts and a precomputed hash, with no
	/// network access. It serves the Data Hub catalog's reader as well (the same contract).
	/// </summary>
	[Service]
	public class ODataReader : IODataReader, Zenranix.Modeler.DataHub.Catalog.IODataReader
	{
		private readonly IODataMetadataReader metadataReader;

		public ODataReader(IODataMetadataReader metadataReader)
		{
			this.metadataReader = metadataReader;
		}

		public ISchema Read(string contract, IList<string> includes, string hash)
		{
			var references =
				metadataReader.ReadReferences(contract, includes).ToList();
			// The hash passes through unchanged and is not recomputed from the texts.
			return metadataReader.Read(contract, references, hash).Schema;
		}
	}
}
