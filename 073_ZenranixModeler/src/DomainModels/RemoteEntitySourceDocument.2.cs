/*
 * Holds the settings of a document that describes a remote service supplying entities: descriptive
 * text, catalog and metadata locations, the metadata itself and its hash, service name, version,
 * endpoint and application ids, environment type and an icon. Each setting is an UndoAware field
 * owned by this object and exposed through a model property. Subclasses supply the schema, map
 * schema entities and associations to remote sources, decide whether updates are possible and
 * filter which project entities belong to them. UpdateServiceState derives ServiceState from the
 * stored version and endpoint id. IsEquivalent compares this document against another service's
 * identity.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Integration.DataContract.Schema;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
	[ModelClass("DomainModels", "RemoteEntitySourceDocument", SdkName = "DomainModels$RemoteEntitySourceDocument")]
	public abstract class RemoteEntitySourceDocument : NamedDocument
	{
		/// <summary>
		/// Every string setting defaults to an empty string and the environment type defaults to
		/// Unknown, so the string getters start non-null.
		/// </summary>
		public const string DEFAULT_DESCRIPTION = "";
		public const string DEFAULT_CATALOG_URL = "";
		public const string DEFAULT_METADATA = "";
		public const string DEFAULT_METADATA_URL = "";
		public const string DEFAULT_SERVICE_NAME = "";
		public const string DEFAULT_VERSION = "";
		public const string DEFAULT_ENDPOINT_ID = "";
		public const string DEFAULT_MINIMUM_MX_VERSION = "";
		public const string DEFAULT_RECOMMENDED_MX_VERSION = "";
		public const string DEFAULT_APPLICATION_ID = "";
		public const EnvironmentType DEFAULT_ENVIRONMENT_TYPE = EnvironmentType.Unknown;
		public const string DEFAULT_METADATA_HASH = "";
		private readonly UndoAware<string> _description;
		private readonly UndoAware<string> _catalogUrl;
		private readonly UndoAware<byte[]> _icon;
		private readonly UndoAware<string> _metadata;
		private readonly UndoAware<string> _metadataUrl;
		private readonly UndoAware<string> _serviceName;
		private readonly UndoAware<string> _version;
		private readonly UndoAware<string> _endpointId;
		private readonly UndoAware<string> _minimumMxVersion;
		private readonly UndoAware<string> _recommendedMxVersion;
		private readonly UndoAware<string> _applicationId;
		private readonly UndoAware<EnvironmentType> _environmentType;
		private readonly UndoAware<string> _metadataHash;

		/// <summary>
		/// GetEntities relies on FilterEntities to pick, out of the entities it collects from the
		/// project, those this document owns.
		/// </summary>
		public abstract ISchema Schema { get; }
		public abstract RemoteEntitySource GetRemoteEntitySource(Integration.DataContract.Schema.IEntity schemaEntity);
		public abstract RemoteAssociationSource GetRemoteAssociationSource(Integration.DataContract.Schema.IAssociation schemaAssociation);
		public abstract bool CanUpdate();
		protected abstract IEnumerable<IEntity> FilterEntities(IEnumerable<IEntity> entitiesToFilter);

		public IEnumerable<IEntity> GetEntities()
		{
			// Gathers entities from the domain model of each module the project returns for
			// ModuleCategory.AppStoreAndUser, then hands the flat sequence to the subclass filter.
			return FilterEntities(GetProject().GetModules(ModuleCategory.AppStoreAndUser).SelectMany(m => m.DomainModel.Entities));
		}

		/// <summary>
		/// Calculates the state of this service. If the given version differs from the stored version, the
		/// remote endpoint is considered to have changed; otherwise it is available when an endpoint id is known.
		/// </summary>
		/// <param name="version">The version of the remote endpoint. If null or empty, won't bother to check the version</param>
		public void UpdateServiceState([CanBeNull] string version = null)
		{
			// With stored version "1.0", passing "1.1" gives VersionChanged even when an endpoint
			// id is present; passing null or "" skips this comparison entirely.
			if (!string.IsNullOrEmpty(version) && Version != version)
			{
				ServiceState = RemoteServiceState.VersionChanged;
				return;
			}

			// The endpoint id decides the state only when the version check has not fired, and an
			// empty id gives NotAvailable.
			if (!string.IsNullOrEmpty(EndpointId))
			{
				ServiceState = RemoteServiceState.Available;
				return;
			}

			ServiceState = RemoteServiceState.NotAvailable;
		}

		public bool IsEquivalent(string serviceName, string version, string applicationId)
		{
			// Service name and version must match exactly, while application ids are compared
			// ordinally ignoring case, so "ABC" matches "abc". Equals is called on the stored
			// values, so they must be non-null.
			return ServiceName.Equals(serviceName) && Version.Equals(version) &&
				   ApplicationId.Equals(applicationId, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Starts as NotAvailable until UpdateServiceState or a subclass sets it; the enum value is
		/// converted to a Result on assignment.
		/// </summary>
		public Result<RemoteServiceState> ServiceState { get; protected set; } = RemoteServiceState.NotAvailable;

		protected RemoteEntitySourceDocument(IFolder container, string name)
			: base(container, name)
		{
			_description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
			_catalogUrl = new UndoAware<string>(this, DEFAULT_CATALOG_URL);
			// The icon defaults to a new empty byte array, so Icon is not null until a caller
			// assigns null.
			_icon = new UndoAware<byte[]>(this, new byte[0]);
			_metadata = new UndoAware<string>(this, DEFAULT_METADATA);
			_metadataUrl = new UndoAware<string>(this, DEFAULT_METADATA_URL);
			_serviceName = new UndoAware<string>(this, DEFAULT_SERVICE_NAME);
			_version = new UndoAware<string>(this, DEFAULT_VERSION);
			_endpointId = new UndoAware<string>(this, DEFAULT_ENDPOINT_ID);
			_minimumMxVersion = new UndoAware<string>(this, DEFAULT_MINIMUM_MX_VERSION);
			_recommendedMxVersion = new UndoAware<string>(this, DEFAULT_RECOMMENDED_MX_VERSION);
			_applicationId = new UndoAware<string>(this, DEFAULT_APPLICATION_ID);
			_environmentType = new UndoAware<EnvironmentType>(this, DEFAULT_ENVIRONMENT_TYPE);
			_metadataHash = new UndoAware<string>(this, DEFAULT_METADATA_HASH);
		}

		/// <summary>
		/// Description and most settings below use RetentionType.Local; Metadata alone is tagged
		/// S3Sync.
		/// </summary>
		[ModelProperty("Description", RetentionType.Local, SdkName = "description")]
		public string Description
		{
			get { return _description.Value; }
			set { _description.Value = value; }
		}

		[ModelProperty("CatalogUrl", RetentionType.Local, SdkName = "catalogUrl")]
		public string CatalogUrl
		{
			get { return _catalogUrl.Value; }
			set { _catalogUrl.Value = value; }
		}

		/// <summary>
		/// Icon and every setting from ServiceName onward are also marked IsPublic.
		/// </summary>
		[ModelProperty("Icon", RetentionType.Local, SdkName = "icon", IsPublic = true)]
		public byte[] Icon
		{
			get { return _icon.Value; }
			set { _icon.Value = value; }
		}

		[ModelProperty("Metadata", RetentionType.S3Sync, SdkName = "metadata")]
		public string Metadata
		{
			get { return _metadata.Value; }
			set { _metadata.Value = value; }
		}

		[ModelProperty("MetadataUrl", RetentionType.Local, SdkName = "metadataUrl")]
		public string MetadataUrl
		{
			get { return _metadataUrl.Value; }
			set { _metadataUrl.Value = value; }
		}

		[ModelProperty("ServiceName", RetentionType.Local, SdkName = "serviceName", IsPublic = true)]
		public string ServiceName
		{
			get { return _serviceName.Value; }
			set { _serviceName.Value = value; }
		}

		/// <summary>
		/// UpdateServiceState and IsEquivalent both compare Version against a caller's version, so
		/// changing it can change the reported state.
		/// </summary>
		[ModelProperty("Version", RetentionType.Local, SdkName = "version", IsPublic = true)]
		public string Version
		{
			get { return _version.Value; }
			set { _version.Value = value; }
		}

		/// <summary>
		/// A non-empty endpoint id is what lets UpdateServiceState report Available.
		/// </summary>
		[ModelProperty("EndpointId", RetentionType.Local, SdkName = "endpointId", IsPublic = true)]
		public string EndpointId
		{
			get { return _endpointId.Value; }
			set { _endpointId.Value = value; }
		}

		[ModelProperty("MinimumMxVersion", RetentionType.Local, SdkName = "minimumMxVersion", IsPublic = true)]
		public string MinimumMxVersion
		{
			get { return _minimumMxVersion.Value; }
			set { _minimumMxVersion.Value = value; }
		}

		[ModelProperty("RecommendedMxVersion", RetentionType.Local, SdkName = "recommendedMxVersion", IsPublic = true)]
		public string RecommendedMxVersion
		{
			get { return _recommendedMxVersion.Value; }
			set { _recommendedMxVersion.Value = value; }
		}

		[ModelProperty("ApplicationId", RetentionType.Local, SdkName = "applicationId", IsPublic = true)]
		public string ApplicationId
		{
			get { return _applicationId.Value; }
			set { _applicationId.Value = value; }
		}

		[ModelProperty("EnvironmentType", RetentionType.Local, SdkName = "environmentType", IsPublic = true)]
		public EnvironmentType EnvironmentType
		{
			get { return _environmentType.Value; }
			set { _environmentType.Value = value; }
		}

		[ModelProperty("MetadataHash", RetentionType.Local, SdkName = "metadataHash", IsPublic = true)]
		public string MetadataHash
		{
			get { return _metadataHash.Value; }
			set { _metadataHash.Value = value; }
		}
	}
}
