/*
 * Holds catalog data for one service endpoint, orders endpoints by version, and exposes service
 * and endpoint descriptors derived from its fields.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.DataHub.Catalog
{
	public class ServiceEndpoint : IComparable<ServiceEndpoint>
	{
		public string ApplicationId { get; set; }
		public string ServiceName { get; set; }
		public string Version { get; set; }
		public DateTime LastUpdated { get; set; }
		public string EndpointId { get; set; }
		public string EnvironmentId { get; set; }
		public string EnvironmentName { get; set; }
		public string CatalogUrl { get; set; }
		public EnvironmentType EnvironmentType { get; set; }
		/// <summary>
		/// endpoint hash that is based on the content of all metadata documents
		/// </summary>
		public string MetadataHash { get; set; }

		/// <summary>
		/// Compares parsed versions when both strings parse, so "1.10" sorts after "1.9". If either
		/// fails to parse, as "v2" does, it falls back to comparing LastUpdated.
		/// </summary>
		public int CompareTo(ServiceEndpoint other)
		{
			if (System.Version.TryParse(Version, out var localVersion) && System.Version.TryParse(other.Version, out var remoteVersion))
			{
				return localVersion.CompareTo(remoteVersion);
			}

			return LastUpdated.CompareTo(other.LastUpdated);
		}

		public ServiceDescriptor ServiceDescriptor => new ServiceDescriptor(ApplicationId, ServiceName);
		/// <summary>
		/// Both descriptors are built anew on each read, and MetadataHash is cast to
		/// Option&lt;string&gt;.
		/// </summary>
		public EndpointDescriptor EndpointDescriptor => new EndpointDescriptor(ApplicationId, ServiceName, Version, EndpointId, (Option<string>)MetadataHash);
	}
}
