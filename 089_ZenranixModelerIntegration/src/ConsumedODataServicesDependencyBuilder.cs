/*
 * Produces one consumed-dependency record for each consumed OData service in every module, app
 * store modules included. Each record carries the name, version, service type, location constant
 * and the remote entities in use. The Select is deferred, so services and their entities are read
 * only when the caller enumerates the result.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.Dependencies;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Integration
{
	[Service]
	public class ConsumedODataServicesDependencyBuilder : IConsumedDependencyBuilder
	{
		public IEnumerable<ConsumedDependency> Build(IProject project)
		{
			return project.GetDocuments<ConsumedODataService>(ModuleTypeFilter.All, AppStoreModuleFilter.Both)
				.Select(service =>
				{
					// The constant is null when the service has no location constant.
					var constantIdentifier = service.LocationConstant?.ToString();
					// Empty names and versions are stored as null rather than as empty strings.
					var dependency        = new ConsumedDependency
					{
						Name        = string.IsNullOrEmpty(service.ServiceName) ? null : service.ServiceName,
						Version     = string.IsNullOrEmpty(service.Version) ? null : service.Version,
						ServiceType = ConvertToServiceType(service.ODataVersion),
						Constant    = constantIdentifier
					};
					dependency.Uses.AddRange(GetUsedEntities(service));
					return dependency;
				});
		}

		/// <summary>
		/// Only entities whose source is an ODataRemoteEntitySource are listed, and other entities
		/// are skipped. Namespace stays null when the source has no schema entity.
		/// </summary>
		private static IEnumerable<PublishedItem> GetUsedEntities(ConsumedODataService service)
		{
			return service.GetEntities().Select(entity => entity.Source)
				.OfType<ODataRemoteEntitySource>()
				.Select(entitySource => new PublishedItem
				{
					Type      = PublishedItemType.Entity,
					Name      = entitySource.GetRemoteName(),
					EntitySet = entitySource.EntitySetName,
					Namespace = entitySource.SchemaEntity?.Namespace
				});
		}

		private static ServiceType ConvertToServiceType(ODataVersion oDataVersion)
		{
			switch (oDataVersion)
			{
				case ODataVersion.OData2:
					return ServiceType.OData2;
				case ODataVersion.OData3:
					return ServiceType.OData3;
				case ODataVersion.OData4:
					return ServiceType.OData4;
				// Any OData version other than 2, 3 or 4 throws, which ends the enumeration of
				// Build.
				default:
					throw new System.ArgumentOutOfRangeException(nameof(oDataVersion), oDataVersion, null);
			}
		}
	}
}
