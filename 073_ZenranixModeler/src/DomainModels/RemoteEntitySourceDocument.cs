/*
 * Stores the description of a consumed remote service as a document. That covers catalog and
 * metadata locations, service name, version, endpoint, application, environment, metadata hash and
 * which of its entities have been validated. Every stored value sits in an undo-aware field
 * created in the constructor, so edits join the undo history. Subclasses supply the schema and map
 * schema entities, associations and enumerations to their sources, while the base finds matching
 * entities and enumerations across all project modules. A service state that is not stored in the
 * model starts as not available and is recomputed from the version and endpoint on request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DomainModels
{
    [ModelClass("DomainModels", "RemoteEntitySourceDocument", SdkName = "DomainModels$RemoteEntitySourceDocument")]
    public abstract class RemoteEntitySourceDocument : NamedDocument
    {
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
        public const bool DEFAULT_VALIDATED = false;

        /// <summary>
        /// Each property below reads and writes one of these wrappers. The constructor sets each
        /// one to its matching DEFAULT constant, except the icon, which starts as an empty byte
        /// array, and the list, which starts empty.
        /// </summary>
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
        private readonly UndoAware<bool> _validated;
        private readonly UndoAwareList<string> validatedEntities;

        protected RemoteEntitySourceDocument(IFolder container, string name) : base(container, name)
        {
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION);
            _catalogUrl = new UndoAware<string>(this, DEFAULT_CATALOG_URL);
            _icon = new UndoAware<byte[]>(this, new byte[] {});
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
            _validated = new UndoAware<bool>(this, DEFAULT_VALIDATED);
            validatedEntities = new UndoAwareList<string>(this);
        }

        public abstract Integration.DataContract.Schema.ISchema Schema { get; }

        [ModelProperty("Description", RetentionType.Model, SdkName = "description")]
        public string Description
        {
            get => _description.Value;
            set => _description.Value = value;
        }

        [ModelProperty("CatalogUrl", RetentionType.Model, SdkName = "catalogUrl")]
        public string CatalogUrl
        {
            get => _catalogUrl.Value;
            set => _catalogUrl.Value = value;
        }

        [ModelProperty("Icon", RetentionType.Model, SdkName = "icon", IsPublic = true)]
        public byte[] Icon
        {
            get => _icon.Value;
            set => _icon.Value = value;
        }

        [ModelProperty("Metadata", RetentionType.Runtime, SdkName = "metadata")]
        public string Metadata
        {
            get => _metadata.Value;
            set => _metadata.Value = value;
        }

        [ModelProperty("MetadataUrl", RetentionType.Model, SdkName = "metadataUrl")]
        public string MetadataUrl
        {
            get => _metadataUrl.Value;
            set => _metadataUrl.Value = value;
        }

        [ModelProperty("ServiceName", RetentionType.Model, SdkName = "serviceName", IsPublic = true)]
        public string ServiceName
        {
            get => _serviceName.Value;
            set => _serviceName.Value = value;
        }

        [ModelProperty("Version", RetentionType.Model, SdkName = "version", IsPublic = true)]
        public string Version
        {
            get => _version.Value;
            set => _version.Value = value;
        }

        [ModelProperty("EndpointId", RetentionType.Model, SdkName = "endpointId", IsPublic = true)]
        public string EndpointId
        {
            get => _endpointId.Value;
            set => _endpointId.Value = value;
        }
        
        [ModelProperty("MinimumMxVersion", RetentionType.Model, SdkName = "minimumMxVersion", IsPublic = true)]
        public string MinimumMxVersion
        {
            get => _minimumMxVersion.Value;
            set => _minimumMxVersion.Value = value;
        }
        
        [ModelProperty("RecommendedMxVersion", RetentionType.Model, SdkName = "recommendedMxVersion", IsPublic = true)]
        public string RecommendedMxVersion
        {
            get => _recommendedMxVersion.Value;
            set => _recommendedMxVersion.Value = value;
        }
        
        [ModelProperty("ApplicationId", RetentionType.Model, SdkName = "applicationId", IsPublic = true)]
        public string ApplicationId
        {
            get => _applicationId.Value;
            set => _applicationId.Value = value;
        }
        
        
        [ModelProperty("EnvironmentType", RetentionType.Model, SdkName = "environmentType", IsPublic = true)]
        public EnvironmentType EnvironmentType
        {
            get => _environmentType.Value;
            set => _environmentType.Value = value;
        }


        [NoTextSearch]
        [ModelProperty("MetadataHash", RetentionType.Model, SdkName = "metadataHash", IsPublic = true)]
        public string MetadataHash
        {
            get => _metadataHash.Value;
            set => _metadataHash.Value = value;
        }
        
        [ModelProperty("Validated", RetentionType.Model, SdkName = "validated", IsPublic = true)]
        public bool Validated
        {
            get => _validated.Value;
            set => _validated.Value = value;
        }
        
        /// <summary>
        /// Returns the live undo-aware list itself, so adding or removing entries goes through
        /// undo; the entries are stored strings.
        /// </summary>
        [ModelProperty("ValidatedEntities", RetentionType.Model, SdkName = "validatedEntities", IsPublic = true)]
        public IList<string> ValidatedEntities => validatedEntities;

        /// <summary>
        /// Converts each stored string back into a remote id through RemoteId.FromStorage, lazily,
        /// each time the sequence is enumerated.
        /// </summary>
        public IEnumerable<Integration.DataContract.Schema.RemoteId> ValidatedEntityIds => validatedEntities.Select(Integration.DataContract.Schema.RemoteId.FromStorage);

        public abstract RemoteEntitySource GetRemoteEntitySource(Integration.DataContract.Schema.IEntity schemaEntity);
        public abstract RemoteAssociationSource GetRemoteAssociationSource(Integration.DataContract.Schema.IAssociation schemaAssociation);
        public abstract RemoteEnumerationSource GetRemoteEnumerationSource(Integration.DataContract.Schema.IEnumeration schemaEnumeration);
        public abstract RemoteEnumerationValue GetRemoteEnumerationValue(string value);
        public abstract bool CanUpdate();

        /// <summary>
        /// Walks every module in project order, gathers all domain-model entities, and lets the
        /// subclass keep those that belong to this document.
        /// </summary>
        public IEnumerable<IEntity> GetEntities()
        {
            return FilterEntities(GetProject().GetOrderedModules(ModuleTypeFilter.All).SelectMany(m => m.DomainModel.Entities));
        }

        /// <summary>
        /// Matches on a remote id built from the schema entity's entity set and name. Returns the
        /// first match, or none when no entity has a remote source with that id.
        /// </summary>
        public virtual Option<IEntity> GetEntity(Integration.DataContract.Schema.IEntity schemaEntity)
        {
            return GetEntities()
                .Where(e => e.Source is RemoteEntitySource remoteSource
                            && remoteSource.RemoteId == Integration.DataContract.Schema.RemoteId.Create(schemaEntity.EntitySet, schemaEntity.Name))
                .FirstOrNone();
        }

        protected abstract IEnumerable<IEntity> FilterEntities(IEnumerable<IEntity> entitiesToFilter);

        /// <summary>
        /// Selects enumeration documents from every module whose remote source points at this
        /// document, comparing document identifiers with Equals.
        /// </summary>
        protected virtual IEnumerable<IEnumeration> GetEnumerations()
        {
            return GetProject().GetOrderedModules(ModuleTypeFilter.All).SelectMany(m => FolderUtil.GetDocuments<IEnumeration>(m, false))
                .Where(e => e.RemoteSource != null && Equals(e.RemoteSource.DocumentId, Identifier));
        }

        /// <summary>
        /// Hides the base identifier behind a named-document view of it; the cast gives null if the
        /// base identifier is not a named-document identifier.
        /// </summary>
        public new virtual INamedDocumentIdentifier Identifier => base.Identifier as INamedDocumentIdentifier;

        /// <summary>
        /// Not a model property. It starts as not available and is replaced by UpdateServiceState
        /// or by subclasses.
        /// </summary>
        public Result<RemoteServiceState> ServiceState { get; protected set; } = RemoteServiceState.NotAvailable;

        public abstract string GetContractType();
        public abstract Option<IEnumeration> GetEnumeration(Integration.DataContract.Schema.IEnumeration schemaEnumeration);

        /// <summary>
        /// A version change takes priority over availability. With Version 1.0 and a call passing
        /// 2.0, the state becomes VersionChanged even when an endpoint id is set. A null or empty
        /// argument skips the version test, leaving Available when EndpointId is non-empty and
        /// NotAvailable otherwise.
        /// </summary>
        public void UpdateServiceState([CanBeNull] string version = null)
        {
            if (!string.IsNullOrEmpty(version) && Version != version)
            {
                this.ServiceState = RemoteServiceState.VersionChanged;
            }
            else if (!string.IsNullOrEmpty(EndpointId))
            {
                this.ServiceState = RemoteServiceState.Available;
            }
            else
            {
                this.ServiceState = RemoteServiceState.NotAvailable;
            }
        }

        /// <summary>
        /// Service name and version must match exactly, while the application id comparison ignores
        /// case. All three properties are called as instances, so each must be non-null.
        /// </summary>
        public bool IsEquivalent(string serviceName, string version, string applicationId)
        {
            return ServiceName.Equals(serviceName)
                && Version.Equals(version)
                && ApplicationId.Equals(applicationId, StringComparison.OrdinalIgnoreCase);
        }
    }
}
