/*
 * Immutable holder for a service's details: name, version, location, metadata contract and its
 * includes, an optional catalog URL, feed and contract type, and a metadata hash.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using System.Linq;
using System;
using Zenranix.Common;
using Newtonsoft.Json.Linq;

namespace Zenranix.Modeler.DataHub.Catalog {
	public class DataHubServiceDetailsData {
		public string Name { get; }
		public string Version { get; }
		public string Location { get; }
		public string MetadataContract { get; }
		public List<string> MetadataContractIncludes { get; }
		public Uri? CatalogUrl { get; }
		public string? ServiceFeed { get; }
		public string? ServiceContractType { get; }
		
		public string MetadataHash { get; }

		public DataHubServiceDetailsData(string name, string version, string location, [NotNull] string metadataContract, [NotNull] IEnumerable<string> metadataContractIncludes, Uri? catalogUrl, string? serviceFeed, string? serviceContractType, [NotNull] string metadataHash) {
			Name = name;
			Version = version;
			CatalogUrl = catalogUrl;
			Location = location;
			MetadataContract = metadataContract;
			// ToList copies the includes once, so later changes to the caller's sequence don't
			// show here; a null argument throws ArgumentNullException.
			MetadataContractIncludes = metadataContractIncludes.ToList();
			ServiceFeed = serviceFeed;
			ServiceContractType = serviceContractType;
			MetadataHash = metadataHash;
		}
	}
}
