/*
 * Turns Data Hub catalog responses and locally stored remote-entity documents into display records
 * for services, entities, attributes, associations and endpoints, wrapped in Result values.
 * Searching and detail lookups each get a fresh client from the injected factory, call the
 * catalog, then map the response. Search hits are mapped in parallel, with each one's icon
 * downloaded as part of it. Entity listings come either from parsing a service's metadata contract
 * with the injected OData reader or from a document already in the project. Endpoint lookups
 * flatten the catalog's versions into a validated list that callers then sort or search.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.DataHubConnector;
using Zenranix.Modeler.DataHubConnector.Catalog;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Attribute = Zenranix.Modeler.Integration.DataContract.Schema.Attribute;
using Environment = System.Environment;
using IEntity = Zenranix.Modeler.Integration.DataContract.Schema.IEntity;
using IAttribute = Zenranix.Modeler.Integration.DataContract.Schema.IAttribute;
using IAssociation = Zenranix.Modeler.Integration.DataContract.Schema.IAssociation;

namespace Zenranix.Modeler.DataHub.Catalog
{
    /// <summary>
    /// Holds no mutable state beyond the two injected dependencies, so concurrent calls share only
    /// those.
    /// </summary>
    [Service]
    internal class DataHubDataManager : IDataHubDataManager
	{
		private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
		private readonly ICatalogClientFactory catalogClientFactory;
		private readonly IODataReader oDataReader;
		private const string SEARCH_LOG_MESSAGE = "An error occurred while searching the Data Hub Catalog.";
		private const string GET_ALL_ENTITY_NODES_LOG_MESSAGE = "An error occurred while retrieving all entities of a consumed service.";
		private const string GET_SERVICE_DETAILS_LOG_MESSAGE = "An error occurred while retrieving service details.";

		/// <summary>
		/// The three strings below are user-facing messages returned in failed Results, while the
		/// constants above are only written to the log.
		/// </summary>
		private readonly string GET_ALL_ENTITY_NODES_UNKNOWN_ERROR = "An error occurred while retrieving all entities." + Environment.NewLine +
																	 "Please see the application log file for details.";

		private readonly string GET_SERVICE_DETAILS_UNKNOWN_ERROR =
			"An error occurred while retrieving information from the Data Hub." + Environment.NewLine +
			"Please see the application log file for details.";

		private readonly string CATALOG_CONNECTION_ERROR =
			"An error occurred while connecting to the" + Environment.NewLine +
			"Data Hub Catalog. Please try again later.";

		/// <summary>
		/// Rebuilt through GetUri on every read, and the literal is absolute, so it is not null.
		/// </summary>
		public Uri DataHubCatalogUrl => GetUri("https://hub.datacatalog.example");

		public DataHubDataManager(ICatalogClientFactory catalogClientFactory, IODataReader oDataReader)
		{
			this.catalogClientFactory = catalogClientFactory;
			this.oDataReader = oDataReader;
		}

		/// <summary>
		/// When responseDurations is given, it receives two timings: the catalog search call alone,
		/// and the mapping of hits, which includes icon downloads.
		/// </summary>
		public async Task<Result<IEnumerable<DataHubServiceData>>> SearchAsync(string query, bool productionEndpointsOnly,
			CatalogResponseDurations responseDurations = null)
		{
			try
			{
				// Client creation happens before the stopwatch starts, so it is not counted in the
				// API duration.
				var catalogClient = await catalogClientFactory.CreateAsync().ConfigureAwait(false);
				var stopwatch = Stopwatch.StartNew();
				var searchResultsResult = await catalogClient.SearchAsync(query, productionEndpointsOnly).ConfigureAwait(false);

				if (responseDurations != null) responseDurations.CatalogApiResponseDuration = stopwatch.ElapsedMilliseconds;
				// A failed search keeps the catalog's own exception and message rather than a
				// generic one.
				if (searchResultsResult.Failed)
				{
					logger.Log(LogLevel.Error, SEARCH_LOG_MESSAGE, searchResultsResult.Exception);
					return Result.Failure<IEnumerable<DataHubServiceData>>(searchResultsResult.Exception,
						searchResultsResult.ErrorMessage);
				}

				stopwatch = Stopwatch.StartNew();
				// AsOrdered keeps the output in search-hit order even though mapping runs in
				// parallel, and WhenAll returns the array in that same order. If any mapping
				// throws, WhenAll rethrows it and the whole search fails in the catch below; icon
				// failures do not count, because they yield a null image.
				var dataHubServiceData = await Task.WhenAll(searchResultsResult.Value.Data
							.AsParallel()
							.AsOrdered()
							.Select(data => CreateServiceDataAsync(catalogClient, data)))
						.ConfigureAwait(false);

				if (responseDurations != null) responseDurations.ImagesDownloadResponseDuration = stopwatch.ElapsedMilliseconds;
				// The array is turned into a successful Result by implicit conversion.
				return dataHubServiceData;
			}
			catch (Exception e)
			{
				logger.Log(LogLevel.Error, SEARCH_LOG_MESSAGE, e);
				return Result.Failure<IEnumerable<DataHubServiceData>>(e, e.Message);
			}
		}

		/// <summary>
		/// Maps one search hit to a DataHubServiceData, awaiting only the icon download; everything
		/// else is copied or derived from the hit.
		/// </summary>
		private async Task<DataHubServiceData> CreateServiceDataAsync([NotNull] ICatalogClient catalogClient, Data service)
		{
			var image = await GetApplicationIconAsync(catalogClient, service.Application.Icon).ConfigureAwait(false);
			// Falls back to the business owner when the technical owner is missing or has an empty
			// name; owner stays null if both are absent.
			var owner = service.Application.TechnicalOwner?.Name;
			if (string.IsNullOrEmpty(owner))
			{
				owner = service.Application.BusinessOwner?.Name;
			}

			// Version strings that fail VersionUtil's display check become "" rather than being
			// passed through.
			var minMxVersion = "";
			if (VersionUtil.IsValidDisplayVersion(service.MinimumMxVersion))
			{
				minMxVersion = service.MinimumMxVersion;
			}

			var minRecommendedMxVersion = "";
			if (VersionUtil.IsValidDisplayVersion(service.MinimumRecommendedMxVersion))
			{
				minRecommendedMxVersion = service.MinimumRecommendedMxVersion;
			}

			// TryCreate leaves the Uri null when the link is missing or not absolute, so both URLs
			// may be null.
			Uri.TryCreate(service.Links.FirstOrDefault(l => l.Rel == "Catalog")?.Href, UriKind.Absolute, out Uri serviceCatalogUrl);
			Uri.TryCreate(service.Links.FirstOrDefault(l => l.Rel == "Self")?.Href, UriKind.Absolute, out Uri location);

			// This Select is deferred, so the entity records are built when the sequence is
			// enumerated, not here.
			var entities = service.Items
				.OfType<DataSourceItem>()
				.Select(dataSourceItem =>
				{
					// When a data source has no Items, both attributeData and associationData are
					// null, not empty lists.
					var attributeData = dataSourceItem
						.Items?.OfType<AttributeItem>()
						.Select(attributeItem => new DataHubAttributeData(attributeItem.Name))
						.ToList();

					var associationData = dataSourceItem
						.Items?.OfType<AssociationItem>()
						.Select(associationItem => new DataHubAssociationData(associationItem.Name, associationItem.ReferencedDataSource))
						.ToList();

					var entityCatalogLink = dataSourceItem.Links.FirstOrDefault(l => l.Rel == "Catalog")?.Href;
					// A missing or malformed Catalog link gives a null URI.
					var entityCatalogUri = GetUri(entityCatalogLink);

					return new DataHubEntityData(
						dataSourceItem.Name,
						attributeData,
						associationData,
						entityCatalogUri,
						service.Name,
						service.Version,
						dataSourceItem.Name);
				});

			var tags = service.Tags.Select(t => new DataHubTagData(t.Name));

			// Example: a service reporting TotalItems 3 with 3 items loaded, whose single data
			// source reports TotalItems 5 but holds 4 items, gives a sum of 1, so the loaded flag
			// passed below is false.
			var totalItemCount = service.TotalItems;
			var loadedItemCount = service.Items.Count;
			// This sums, per data source, its TotalItems minus the items actually loaded. Any
			// nonzero value makes the loaded flag false.
			var loadedDataSourceItemCount = service.Items.OfType<DataSourceItem>().Sum(item => item.TotalItems - (item.Items?.Count() ?? 0));
			return new DataHubServiceData(
				service.Uuid,
				service.Name,
				service.ContractType,
				service.Version,
				minMxVersion,
				minRecommendedMxVersion,
				service.Application.Uuid,
				service.Description,
				owner,
				serviceCatalogUrl,
				location,
				image,
				service.Environment.Name,
				ToEnvironmentType(service.Environment.Type),
				entities,
				tags,
				totalItemCount == loadedItemCount && loadedDataSourceItemCount == 0,
				null);
		}

		/// <summary>
		/// Matching ignores case, so "Production" and "PRODUCTION" both map to Production; null or
		/// any other text maps to Unknown.
		/// </summary>
		internal static EnvironmentType ToEnvironmentType(string environmentType)
		{
			switch (environmentType?.ToLower())
			{
				case "production":
					return EnvironmentType.Production;
				case "non-production":
					return EnvironmentType.NonProduction;
				case "sandbox":
					return EnvironmentType.Sandbox;
				default:
					return EnvironmentType.Unknown;
			}
		}

		/// <summary>
		/// Fails when no contract has Type "Metadata" or the first such contract has an empty
		/// value; the ServiceFeed contract and DataHubLocation link are optional and become null
		/// when missing.
		/// </summary>
		private static Result<DataHubServiceDetailsData> ToDataHubServiceDetailsData(ServiceDetails serviceDetails)
		{
			var metadataContract = Option.From(serviceDetails.Contracts.FirstOrDefault(c => c.Type == "Metadata"));

			if (!metadataContract.HasValue || string.IsNullOrEmpty(metadataContract.Value.Value))
			{
				return Result.Failure<DataHubServiceDetailsData>("There is no metadata for this service.");
			}

			var serviceFeedLocation = serviceDetails.Contracts.FirstOrDefault(c => c.Type == "ServiceFeed")?.Value;
			var contractType = serviceDetails.Service.ContractType;
			// Missing Includes become an empty list, so the hash below always gets a non-null
			// list.
			var includedContracts = metadataContract.Value.Includes
										?.Select(i => i.Value)
										.ToList() ??
									new List<string>();

			var dataHubLocationLink = serviceDetails.Service.Links
											.FirstOrDefault(l => l.Rel == "DataHubLocation")
											?.Href;

			// new Uri throws on a malformed link; both callers run this inside their try blocks.
			var dataHubLocation = string.IsNullOrEmpty(dataHubLocationLink) ? null : new Uri(dataHubLocationLink);
			return new DataHubServiceDetailsData(
				serviceDetails.Service.Name,
				serviceDetails.VersionText,
				serviceDetails.Location,
				metadataContract.Value.Value,
				includedContracts,
				dataHubLocation,
				serviceFeedLocation,
				contractType,
				MetadataHasher.From(metadataContract.Value.Value, includedContracts));
		}

		/// <summary>
		/// Returns null instead of failing: on download failure, on any read or decode exception,
		/// or when the icon is too large.
		/// </summary>
		private static async Task<Image> GetApplicationIconAsync([NotNull] ICatalogClient catalogClient, string iconUrl)
		{
			var iconStream = await catalogClient.DownloadApplicationIconAsync(iconUrl).ConfigureAwait(false);
			if (iconStream.Failed)
			{
				return null;
			}

			// Copies the stream 1 KB at a time and gives up once more than 50 KiB (51200 bytes)
			// has been read. Example: a 60 KB icon passes 50 chunks at exactly 51200 bytes, then
			// the 51st chunk brings it to 52224 and the method returns null; an icon of exactly
			// 51200 bytes is kept.
			var buffer = new byte[1024];
			MemoryStream memoryStream = null;

			try
			{
				memoryStream = new MemoryStream();
				int bytesRead;
				while ((bytesRead = await iconStream.Value.ReadAsync(buffer, 0, buffer.Length)) > 0)
				{
					await memoryStream.WriteAsync(buffer, 0, bytesRead);

					if (memoryStream.Length > 50 * 1024)
					{
						return null;
					}
				}

				return new Bitmap(memoryStream.ToArray());
			}
			catch
			{
				return null;
			}
			finally
			{
				iconStream.Value.Close();
				memoryStream?.Dispose();
			}
		}

		/// <summary>
		/// Lists every entity in the document's schema, consumed or not, and fills in the model
		/// names for those that user modules already consume.
		/// </summary>
		public Result<IEnumerable<DataHubEntityData>> GetAllEntities(RemoteEntitySourceDocument sourceDocument)
		{
			try
			{
				var project = sourceDocument.GetProject();
				// Only remote entities in user modules whose source points at this document count
				// as consumers.
				var consumingEntities = project
					.GetModules(ModuleCategory.User)
					.SelectMany(m => m.DomainModel.Entities)
					.Where(e =>
							e.IsRemote &&
							e.Source is RemoteEntitySource remoteSource &&
							remoteSource.DocumentId.Equals(sourceDocument.Identifier))
					.ToList();

				// ToList at the end forces every record to be built inside the try, so mapping
				// errors are logged and turned into the generic failure.
				return Result.Success<IEnumerable<DataHubEntityData>>(sourceDocument.Schema.Entities
					.Select(schemaEntity =>
					{
						var consumingEntity = consumingEntities
							.FirstOrDefault(e => e.Source is RemoteEntitySource source && source.RemoteId == schemaEntity.RemoteIdentifier);
						var consumingAttributes = consumingEntity?.Attributes.Cast<Attr>();
						var attributes = schemaEntity.Attributes
							.Select(schemaAttr =>
							{
								// Attributes are matched by remote name; modelAttributeName stays
								// null when the attribute is not consumed.
								var consumingAttr = consumingAttributes?.FirstOrDefault(attr => attr.RemoteName == schemaAttr.RemoteName);

								var name = schemaAttr.RemoteName;
								var modelAttributeName = consumingAttr?.Name;
								var attributeType = ExternalEntityCreator.CreateAttributeTypeWithoutEnums(schemaAttr.ZenranixType);
								var type = attributeType.Type(false);

								return new DataHubAttributeData(name, modelAttributeName, type, schemaAttr.PlatformSupport);
							})
							.ToList();
						var associations = sourceDocument.Schema.Associations
							.Where(schemaAssociation => schemaAssociation.Parent == schemaEntity || schemaAssociation.Child == schemaEntity)
							.Select(schemaAssociation =>
							{
								// The association is listed under both of its ends and named after
								// the other end; a self-association is named after the entity
								// itself.
								var modelAssociationName = schemaAssociation.Parent == schemaEntity ? schemaAssociation.Child?.Name : schemaAssociation.Parent?.Name;
								return new DataHubAssociationData(schemaAssociation.Name, modelAssociationName, null, schemaAssociation.PlatformSupport);
							})
							.ToList();

						Uri entityCatalogUri = null;

						return new DataHubEntityData(
							schemaEntity.Name,
							consumingEntity?.Name,
							attributes,
							associations,
							entityCatalogUri,
							sourceDocument,
							schemaEntity.RemoteIdentifier.GetRemoteIdAsString());
					}).ToList());
			}
			catch (Exception exception)
			{
				logger.Log(LogLevel.Error, GET_ALL_ENTITY_NODES_LOG_MESSAGE, exception);

				return Result.Failure<IEnumerable<DataHubEntityData>>(GET_ALL_ENTITY_NODES_UNKNOWN_ERROR);
			}
		}

		/// <summary>
		/// Fetches service details with gettingAllEntities set, so an empty URL yields the
		/// entity-listing message, then parses the metadata contract into a schema.
		/// </summary>
		public async Task<Result<IEnumerable<DataHubEntityData>>> GetAllEntitiesAsync([CanBeNull] string serviceDetailsUrl)
		{
			try
			{
				return await ResultOfTUtil.Then<DataHubServiceDetailsData, IEnumerable<DataHubEntityData>>(DoGetServiceDetailsAsync(serviceDetailsUrl, true), data =>
					{
						var schema = oDataReader.Read(data.MetadataContract, data.MetadataContractIncludes, data.MetadataHash);

						return Result.Success<IEnumerable<DataHubEntityData>>(schema.Entities.Select(entity =>
						{
							Uri entityCatalogUri = null;
							var name = entity.Name;
							var attributes = entity.Attributes
													.Select(GetAttributeData)
													.ToList();
							// When the schema has no associations this is null, not empty;
							// GetAssociationForEntity returns null for associations that do not
							// touch the entity, and WhereNotNull drops them.
							var associations = schema.Associations?
								.Select(association => GetAssociationForEntity(association, entity))
								.WhereNotNull()
								.ToList();

							return new DataHubEntityData(
								name,
								attributes,
								associations,
								entityCatalogUri,
								data.Name,
								data.Version,
								entity.RemoteIdentifier.GetRemoteIdAsString());
						}));
					});
			}
			catch (Exception exception)
			{
				logger.Log(LogLevel.Error, GET_ALL_ENTITY_NODES_LOG_MESSAGE, exception);

				return Result.Failure<IEnumerable<DataHubEntityData>>(GET_ALL_ENTITY_NODES_UNKNOWN_ERROR);
			}
		}

		/// <summary>
		/// The type is resolved without enumerations, as in the other attribute mappings.
		/// </summary>
		internal static DataHubAttributeData GetAttributeData(IAttribute attribute)
		{
			var name = attribute.RemoteName;
			var type = ExternalEntityCreator.CreateAttributeTypeWithoutEnums(attribute.ZenranixType).Type(false);
			return new DataHubAttributeData(name, type, attribute.PlatformSupport);
		}

		/// <summary>
		/// The name is chosen before the validity check; for an entity on neither end it is
		/// discarded and the method returns null.
		/// </summary>
		internal static DataHubAssociationData GetAssociationForEntity(IAssociation association, IEntity entity)
		{
			var name = association.Parent == entity ? association.Child.Name : association.Parent.Name;
			var isValid = association.Parent == entity || association.Child == entity;

			return isValid ? new DataHubAssociationData(association.Name, name, null, association.PlatformSupport) : null;
		}

		/// <summary>
		/// Builds service data from the local document alone, listing only the entities and
		/// attributes the project actually consumes, and flags whether everything in the schema is
		/// consumed.
		/// </summary>
		public DataHubServiceData GetServiceData(RemoteEntitySourceDocument sourceDocument)
		{
			var schemaEntities = sourceDocument.Schema.Entities;
			var consumedEntities = sourceDocument.GetEntities().ToList();
			var entities = new List<DataHubEntityData>();
			foreach (var schemaEntity in schemaEntities)
			{
				// The cast requires every entity the document returns to have a
				// RemoteEntitySource.
				var consumedEntity = consumedEntities.FirstOrDefault(e => ((RemoteEntitySource)e.Source).RemoteId == schemaEntity.RemoteIdentifier);
				// Unconsumed schema entities are left out entirely, unlike in GetAllEntities.
				if (consumedEntity == null) continue;

				var attributes = new List<DataHubAttributeData>();
				var consumedAttributes = consumedEntity.Attributes.Cast<Attr>();

				foreach (var schemaAttribute in schemaEntity.Attributes)
				{
					var consumedAttribute = consumedAttributes.FirstOrDefault(a => a.RemoteName == schemaAttribute.RemoteName);
					if (consumedAttribute == null)
					{
						continue;
					}

					attributes.Add(new DataHubAttributeData(
						schemaAttribute.RemoteName,
						consumedAttribute.Name,
						ExternalEntityCreator.CreateAttributeTypeWithoutEnums(schemaAttribute.ZenranixType).Type(false),
						schemaAttribute.PlatformSupport));
				}

				// Only remote-to-remote associations are kept, in both directions.
				var associations = consumedEntity
					.GetAssociations(
						true,
						AssociationDirection.Both,
						AllowedAssociationType.All,
						false)
					.Where(a => a.IsRemoteToRemote)
					.Select(consumedAssociation =>
					{
						// The referenced data source is the remote name of the entity at the other
						// end.
						var referencedDataSource = consumedAssociation.Parent == consumedEntity ?
							(consumedAssociation.ChildEntity?.Source as RemoteEntitySource)?.GetRemoteName() :
							(consumedAssociation.Parent.Source as RemoteEntitySource)?.GetRemoteName();
						return new DataHubAssociationData(
							((RemoteAssociationSource)consumedAssociation.Source)
							?.GetRemoteName(),
							referencedDataSource,
							consumedAssociation.Name);
					})
					.ToList();
				Uri catalogUri = null;

				entities.Add(new DataHubEntityData(schemaEntity.Name, consumedEntity.Name, attributes, associations,
					catalogUri, sourceDocument, schemaEntity.RemoteIdentifier.GetRemoteIdAsString()));
			}

			// The completeness check compares what the schema holds with what was mapped, counting
			// each entity as one item. An association between two different entities is counted
			// twice because it is listed under both ends; a self-association counts once. Example:
			// 2 entities with 3 and 2 attributes and one association between them expect 2+5+2 =
			// 9; if one attribute is not consumed, the mapped total is 8 and the flag is false.
			var expectedAttributes = schemaEntities.Count + schemaEntities.Sum(entity => entity.Attributes.Count);
			var expectedAssociations = sourceDocument.Schema.Associations.Sum(a => a.Child != a.Parent ? 2 : 1);
			var attributesCount = entities.Count + entities.Sum(entity => entity.Attributes?.Count());
			var associationsCount = entities.Sum(entity => entity.Associations?.Count());

			return new DataHubServiceData(
				sourceDocument.EndpointId,
				sourceDocument.ServiceName,
				null,
				sourceDocument.Version,
				sourceDocument.MinimumMxVersion,
				sourceDocument.RecommendedMxVersion,
				sourceDocument.ApplicationId,
				sourceDocument.Description,
				null,
				GetUri(sourceDocument.CatalogUrl),
				null,
				null,
				null,
				EnvironmentType.Unknown,
				entities,
				null,
				expectedAttributes + expectedAssociations == attributesCount + associationsCount,
				sourceDocument.Identifier.GetType());
		}

		/// <summary>
		/// Any exception thrown while fetching or mapping is logged and replaced with a generic
		/// user message.
		/// </summary>
		public async Task<Result<DataHubServiceDetailsData>> GetServiceDetailsAsync(string serviceDetailsUrl)
		{
			try
			{
				return await DoGetServiceDetailsAsync(serviceDetailsUrl);
			}
			catch (Exception e)
			{
				logger.Log(LogLevel.Error, GET_SERVICE_DETAILS_LOG_MESSAGE, e);
				return Result.Failure<DataHubServiceDetailsData>(GET_SERVICE_DETAILS_UNKNOWN_ERROR);
			}
		}

		private async Task<Result<DataHubServiceDetailsData>> DoGetServiceDetailsAsync([CanBeNull] string url, bool gettingAllEntities = false)
		{
			// An empty URL fails without contacting the catalog, and the message depends on which
			// caller asked.
			if (string.IsNullOrEmpty(url))
			{
				logger.Log(LogLevel.Error, "An error occurred while retrieving service details. " +
										   "The service does not contain an environment, or the environment does not contain a url.");

				return Result.Failure<DataHubServiceDetailsData>(
					gettingAllEntities ? GET_ALL_ENTITY_NODES_UNKNOWN_ERROR : GET_SERVICE_DETAILS_UNKNOWN_ERROR);
			}

			var catalogClient = await catalogClientFactory.CreateAsync().ConfigureAwait(false);
			var serviceDetailsResult = await catalogClient.GetServiceDetailsAsync(url).ConfigureAwait(false);

			// A catalog failure is reported to the user as a connection error, while the
			// underlying exception goes only to the log.
			if (serviceDetailsResult.Failed)
			{
				logger.Log(LogLevel.Error, GET_SERVICE_DETAILS_LOG_MESSAGE, serviceDetailsResult.Exception);
				return Result.Failure<DataHubServiceDetailsData>(CATALOG_CONNECTION_ERROR);
			}

			return ToDataHubServiceDetailsData(serviceDetailsResult.Value);
		}

		/// <summary>
		/// Returns null for null, empty, relative or malformed input; for example, "/catalog/x"
		/// gives null.
		/// </summary>
		public Uri GetUri(string url)
		{
			Uri uri = null;
			if (!string.IsNullOrEmpty(url) && Uri.IsWellFormedUriString(url, UriKind.Absolute))
			{
				uri = new Uri(url);
			}

			return uri;
		}

		/// <summary>
		/// Hands the endpoint response to ToServiceEndpoints through ResultOfTUtil.Then.
		/// </summary>
		public async Task<Result<List<ServiceEndpoint>>> GetAllEndpointsAsync(string applicationId, string serviceName)
		{
			var catalogClient = await catalogClientFactory.CreateAsync().ConfigureAwait(false);
			var getEndpointsResponseTask = catalogClient.GetAllEndpointsAsync(applicationId, serviceName);
			return await ResultOfTUtil.Then(getEndpointsResponseTask, ToServiceEndpoints).ConfigureAwait(false);
		}

		public Task<Result<IOrderedEnumerable<ServiceEndpoint>>> GetAllEndpointsOrderedAsync(string applicationId, string serviceName)
		{
			// Sorts descending by ServiceEndpoint's own ordering.
			Result<IOrderedEnumerable<ServiceEndpoint>> Sort(IEnumerable<ServiceEndpoint> endpoints)
			{
				return Result.Success(endpoints.OrderByDescending(endpoint => endpoint));
			}

			return ResultOfTUtil.Then(GetAllEndpointsAsync(applicationId, serviceName), Sort);
		}

		public Task<Result<ServiceEndpoint>> GetMostRecentServiceEndpointAsync(string applicationId, string serviceName, string endpointIdToMatch)
		{
			Result<ServiceEndpoint> MatchServiceEndpoint(IEnumerable<ServiceEndpoint> endpoints)
			{
				// Takes the first endpoint whose ID equals the given one exactly; with no match
				// the Result fails and the message names the ID.
				var endpoint = endpoints.FirstOrDefault(e => e.EndpointId == endpointIdToMatch);

				if (endpoint == null)
				{
					return Result.Failure<ServiceEndpoint>($"The endpoint with ID '{endpointIdToMatch}' could not be found in the catalog.");
				}

				return endpoint;
			}

			return ResultOfTUtil.Then<List<ServiceEndpoint>, ServiceEndpoint>(GetAllEndpointsAsync(applicationId, serviceName), MatchServiceEndpoint);
		}
		
		/// <summary>
		/// Creates one ServiceEndpoint per endpoint of each version, taking the application ID and
		/// service name from the response and the catalog URL from the Self link, matched without
		/// regard to case.
		/// </summary>
		private static Result<List<ServiceEndpoint>> ToServiceEndpoints(GetEndpointsResponse getEndpointsResponse)
		{
			var serviceEndpoints = getEndpointsResponse.Versions
				.SelectMany(version => version.Endpoints
					.Select(endpoint => new ServiceEndpoint
					{
						ApplicationId = getEndpointsResponse.Application?.Uuid,
						Version = version.Version,
						EndpointId = endpoint.Uuid,
						EnvironmentName = endpoint.Environment.Name,
						EnvironmentId = endpoint.Environment.UUID,
						LastUpdated = endpoint.LastUpdated,
						ServiceName = getEndpointsResponse.Name,
						EnvironmentType = ToEnvironmentType(endpoint.Environment.Type),
						CatalogUrl = endpoint.Links
							.FirstOrDefault(l => StringUtil.EqualsIgnoreCase(l.Rel, "Self"))
							?.Href
					}))
				.ToList();

			// An empty list fails, and so does the whole list if even one endpoint is invalid;
			// valid endpoints are not returned on their own.
			if (!serviceEndpoints.Any())
			{
				return Result.Failure<List<ServiceEndpoint>>("No service versions returned from catalog.");
			}

			if (!serviceEndpoints.All(IsValid))
			{
				return Result.Failure<List<ServiceEndpoint>>("One or more of the service versions are not supported.");
			}

			return serviceEndpoints;
		}

		/// <summary>
		/// All six strings must be non-empty; ApplicationId, LastUpdated and EnvironmentType are
		/// not checked.
		/// </summary>
		private static bool IsValid(ServiceEndpoint serviceEndpoint)
		{
			return
				!string.IsNullOrEmpty(serviceEndpoint.EndpointId) &&
				!string.IsNullOrEmpty(serviceEndpoint.ServiceName) &&
				!string.IsNullOrEmpty(serviceEndpoint.Version) &&
				!string.IsNullOrEmpty(serviceEndpoint.EnvironmentName) &&
				!string.IsNullOrEmpty(serviceEndpoint.EnvironmentId) &&
				!string.IsNullOrEmpty(serviceEndpoint.CatalogUrl);
		}
	}
}
