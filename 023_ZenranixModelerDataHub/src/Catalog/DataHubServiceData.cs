/*
 * Immutable record for one catalog service endpoint: its identity and versions, owning
 * application, links, icon, environment, and the entities and tags it exposes, all set once in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.DomainModels;

namespace Zenranix.Modeler.DataHub.Catalog {
	public class DataHubServiceData {
		public string EndpointId { get; }
		public string Name { get; }
		[CanBeNull]
		public string ContractType { get; }
		public Type ServiceIdentifierType { get; }
		public string Version { get; }
		[CanBeNull]
		public string MinimumVersion { get; }
		[CanBeNull]
		public string RecommendedVersion { get; }
		public string ApplicationId { get; }
		[CanBeNull]
		public string Description { get; }
		[CanBeNull]
		public string Contact { get; }
		[CanBeNull]
		public Uri CatalogUrl { get; }
		[CanBeNull]
		public Uri ServiceDetailsUrl { get; }
		[CanBeNull]
		public Image ApplicationIcon { get; }
		[CanBeNull]
		public string EnvironmentName { get; }
		public EnvironmentType EnvironmentType { get; }

		[NotNull]
		public IEnumerable<DataHubEntityData> Entities { get; }
		[NotNull]
		public IEnumerable<DataHubTagData> Tags { get; }

		public bool AllItemsLoaded { get; }

		/// <summary>
		/// The parameter order differs from the property order. serviceIdentifierType comes last
		/// and defaults to null, and DataHubServiceSupport then matches handlers by ContractType
		/// instead.
		/// </summary>
		public DataHubServiceData(string endpointId, string name, [CanBeNull] string contractType, string version, [CanBeNull] string minimumVersion, string recommendedVersion, string applicationId, [CanBeNull] string description, [CanBeNull] string contact, [CanBeNull] Uri catalogUrl, [CanBeNull] Uri serviceDetailsUrl, [CanBeNull] Image applicationIcon, [CanBeNull] string environmentName, EnvironmentType environmentType, [CanBeNull] IEnumerable<DataHubEntityData> entities, [CanBeNull] IEnumerable<DataHubTagData> tags, bool allItemsLoaded, Type serviceIdentifierType = null) {
			EndpointId = endpointId;
			Name = name;
			ContractType = contractType;
			ServiceIdentifierType = serviceIdentifierType;
			Version = version;
			MinimumVersion = minimumVersion;
			RecommendedVersion = recommendedVersion;
			ApplicationId = applicationId;
			CatalogUrl = catalogUrl;
			ServiceDetailsUrl = serviceDetailsUrl;
			ApplicationIcon = applicationIcon;
			Description = description;
			Contact = contact;
			EnvironmentName = environmentName;
			EnvironmentType = environmentType;

			// Null entity or tag sequences become empty ones, so Entities and Tags are never null.
			// A non-null sequence is stored by reference, so a lazy query is evaluated again on
			// each enumeration.
			Entities = entities ?? Enumerable.Empty<DataHubEntityData>();
			Tags = tags ?? Enumerable.Empty<DataHubTagData>();
			AllItemsLoaded = allItemsLoaded;
		}
	}
}
