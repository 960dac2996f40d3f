/*
 * Value type that identifies one catalog endpoint by its service, version, endpoint id and
 * optional metadata hash. Comparisons of version and id ignore case.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Common.Util;

namespace Zenranix.Modeler.DataHub.Catalog {
	public readonly struct EndpointDescriptor {
		private readonly ServiceDescriptor serviceDescriptor;
		public ServiceDescriptor ServiceDescriptor => serviceDescriptor;
		public readonly string version;
		public readonly string endpointId;
		public readonly Option<string> metadataHash;

		public EndpointDescriptor([NotNull] string applicationId, [NotNull] string serviceName, [NotNull] string version, [NotNull] string endpointId, Option<string> metadataHash) {
			serviceDescriptor = new ServiceDescriptor(applicationId, serviceName);
			this.version = version;
			this.endpointId = endpointId;
			this.metadataHash = metadataHash;
		}

		public bool IsEqualTo(EndpointDescriptor other) {
			// Example: ids "Abc" and "ABC" with the same service, version and hash are equal; any
			// difference in the hash makes them unequal.
			return ServiceDescriptor.IsEqualTo(other.ServiceDescriptor) && StringUtil.EqualsIgnoreCase(version, other.version) && StringUtil.EqualsIgnoreCase(endpointId, other.endpointId) && metadataHash.Equals(other.metadataHash);
		}

		public bool MatchesEndpoint(string endpointIdToMatch) {
			return StringUtil.EqualsIgnoreCase(endpointId, endpointIdToMatch);
		}

		public static bool EndpointIdsMatch(string endpointId, string otherEndpointId) {
			// Two null ids match, and a null otherEndpointId matches only a null endpointId;
			// otherwise the ids are compared ignoring case.
			return otherEndpointId == null && endpointId == null || otherEndpointId != null && StringUtil.EqualsIgnoreCase(endpointId, otherEndpointId);
		}
		
		/// <summary>
		/// Equality through IsEqualTo; DataHubServiceCacheUpdateRetriever uses this comparer with
		/// Distinct to merge requested and known descriptors.
		/// </summary>
		public static IEqualityComparer<EndpointDescriptor> EqualityComparer { get; } = new GenericEqualityComparer<EndpointDescriptor>((c1, c2) => c1.IsEqualTo(c2));
	    public static IEqualityComparer<string> EndpointIdEqualityComparer { get; } = new GenericEqualityComparer<string>(EndpointIdsMatch);
	}
}
