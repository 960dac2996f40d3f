/*
 * Gives the consumed OData service its behaviour: finding the service URL, parsing the stored
 * metadata into a schema, validating the settings and refreshing contract and catalog details. The
 * metadata text is parsed lazily through ODataMetadataReader and cached. UpdateContract and
 * Postprocess replace that cache, so the next read parses the current fields again. A catalog load
 * goes through UpdateFrom, which writes the contract with UpdateContract and then the catalog
 * details with UpdateServiceDetails. SetMostRecentVersion only compares the catalog's version and
 * hash with the stored ones to set ServiceState. Check collects problems and attaches quick-fix
 * tasks that edit the document through an updater.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Constants;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.IntegrationOverview.ApiSearchResults;
using Zenranix.Modeler.Integration.ODataServices.Consume;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Microflows.Expressions;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;


namespace Zenranix.Modeler.Integration {
    [ModelClass("Rest", "ConsumedODataService", SdkName = "Rest$ConsumedODataService")]
    public sealed partial class ConsumedODataService : RemoteEntitySourceDocument, IPostprocess {
        /// <summary>
        /// A metadata URL with this prefix points at a local file. IsWebSource treats every other
        /// URL, including a null one, as a web source.
        /// </summary>
        private const string FILE_PREFIX = "file://";
        /// <summary>
        /// Resolved from the service locator when the object is built. The setter lets another
        /// reader be supplied before the metadata is first parsed.
        /// </summary>
        public IODataMetadataReader ODataMetadataReader { get; set; } = DIContainer.ServiceLocator.ObsoleteResolve<IODataMetadataReader>();

        /// <summary>
        /// Built from the current module and name on each read, so it follows a rename.
        /// </summary>
        public ConsumedODataServiceIdentifier Identifier =>
            (ConsumedODataServiceIdentifier) DocumentType.CreateIdentifier(GetModule(), Name);

        /// <summary>
        /// For a null MetadataUrl the comparison gives null rather than true, so the service counts
        /// as a web source.
        /// </summary>
        public bool IsWebSource =>
            MetadataUrl?.StartsWith(FILE_PREFIX) != true;

        /// <summary>
        /// Null when MetadataUrl cannot be turned into a URI.
        /// </summary>
        public string MetadataFileName =>
            MetadataUri.Successful
                ? UriUtil.ToFilePath(MetadataUri.Value)
                : null;

        public Result<Uri> MetadataUri =>
            UriUtil.FromString(MetadataUrl);

        /// <summary>
        /// A URL is found only when the custom location is a string literal or a constant
        /// reference. For a constant, the constant's default value is returned, or null if the
        /// identifier does not resolve. Any other expression, or no location at all, gives null.
        /// </summary>
        private string Location {
            get {
                switch (HttpConfiguration.CustomLocation?.Expr) {
                    case LiteralExpr { Value: string location }:
                        return location;
                    case ConstantExpr { ConstantId: var constantId }:
                        var constant = IdentifierUtil.Resolve(constantId, this);
                        return constant?.DefaultValue;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Appends $metadata to the location. The result is null when there is no location or when
        /// the combined text is not a well-formed absolute URI.
        /// </summary>
        public string MetadataUrlFromLocation {
            get {
                if (string.IsNullOrEmpty(Location)) {
                    return null;
                }
                var metadataUrl = UriUtil.Combine(Location, "$metadata");
                return Uri.IsWellFormedUriString(metadataUrl, UriKind.Absolute) ? metadataUrl : null;
            }
        }

        /// <summary>
        /// Non-null only when CatalogUrl is not null.
        /// </summary>
        [CanBeNull]
        public ApiSourceIdentifier ApiSourceIdentifier {
            get {
                if (CatalogUrl != null) {
                    return new ApiSourceIdentifier("Catalog", "5.0.0");
                }
                return null;
            }
        }

        /// <summary>
        /// Parses only when metadata text exists, passing the stored references and hash along with
        /// it. Null or empty metadata gives null, which in turn makes Schema null.
        /// </summary>
        private ODataMetadata BuildMetadata() => !string.IsNullOrEmpty(Metadata)
            ? ODataMetadataReader.Read(Metadata, MetadataReferences, MetadataHash)
            : null;

        /// <summary>
        /// Null until the first access. ResetParsedMetadata replaces it rather than clearing it.
        /// </summary>
        private Lazy<ODataMetadata> parsedMetadata;

        /// <summary>
        /// Creates the Lazy on first access. BuildMetadata then runs at most once per Lazy, so the
        /// result reflects the fields as they were at that first read until the cache is reset.
        /// </summary>
        private ODataMetadata ParsedMetadata => (parsedMetadata ??= new Lazy<ODataMetadata>(BuildMetadata)).Value;

        public override DataContract.Schema.ISchema Schema => ParsedMetadata?.Schema;

        /// <summary>
        /// A schema entity with an entity set maps to an entity-set source, and one without maps to
        /// an entity-type source. Both carry this service's identifier.
        /// </summary>
        public override RemoteEntitySource GetRemoteEntitySource(DataContract.Schema.IEntity schemaEntity) =>
            schemaEntity.EntitySet.HasValue ? new ODataRemoteEntitySource(null, schemaEntity, Identifier) : new ODataEntityTypeSource(null, schemaEntity, Identifier);

        public override RemoteAssociationSource GetRemoteAssociationSource(DataContract.Schema.IAssociation schemaAssociation) => new ODataRemoteAssociationSource(schemaAssociation, null);

        public override Enumerations.RemoteEnumerationSource GetRemoteEnumerationSource(DataContract.Schema.IEnumeration schemaEnumeration) => new ODataRemoteEnumerationSource(schemaEnumeration, Identifier, null);

        public override Enumerations.RemoteEnumerationValue GetRemoteEnumerationValue(string value) {
            return new ODataRemoteEnumerationValue(null) {
                RemoteName = value
            };
        }

        public const RequestProxyType DEFAULT_PROXY_TYPE = RequestProxyType.DefaultProxy;
        public const ODataVersion DEFAULT_O_DATA_VERSION = ODataVersion.OData3;

        /// <summary>
        /// The getter yields a constant only when the custom location is a constant expression. The
        /// setter builds the expression text by prefixing @ to the identifier, and null removes the
        /// custom location.
        /// </summary>
        [CanBeNull]
        public ConstantIdentifier LocationConstant {
            get => (HttpConfiguration.CustomLocation?.Expr as ConstantExpr)?.ConstantId;
            set => HttpConfiguration.CustomLocation = value == null ? null : MicroflowExpression.FromString("@" + value);
        }

        [ModelProperty("HeadersMicroflow", RetentionType.Obsolete)]
        public MicroflowIdentifier OldHeadersMicroflowId { get; set; }

        /// <summary>
        /// Null when no microflow is chosen or when the identifier does not resolve.
        /// </summary>
        [CanBeNull]
        public IMicroflow ConfigurationMicroflow => ConfigurationMicroflowId is { } id ? IdentifierUtil.Resolve(id, this) : null;

        /// <summary>
        /// True only when the configuration microflow returns a ConsumedODataConfiguration object.
        /// A microflow that returns HTTP headers, or no microflow at all, leaves the URL and proxy
        /// to the constants.
        /// </summary>
        public bool ConfigurationSettingsByMicroflow => ConfigurationMicroflow?.ReturnType == DataType.Object(SystemModule.ConsumedODataConfiguration);

        public const string DEFAULT_LAST_UPDATED = "";
        public const bool DEFAULT_USE_QUERY_SEGMENT = false;

        /// <summary>
        /// True as soon as any one of the four proxy constants is chosen. Check uses it to forbid
        /// mixing proxy constants with a configuration microflow.
        /// </summary>
        public bool AnyProxyConstantSpecified {
            get => ProxyHostId != null || ProxyPortId != null || ProxyUsernameId != null || ProxyPasswordId != null;
        }

        /// <summary>
        /// Adds problems instead of throwing, so one run can report several errors. The checks run
        /// in this order: service name, service URL constant, configuration microflow signature,
        /// error handler signature, proxy constants, timeout, then mismatches against the parsed
        /// metadata.
        /// </summary>
        public override void Check(IProblems problems) {
            base.Check(problems);
            if (string.IsNullOrEmpty(ServiceName)) {
                problems.AddError(ProblemDescriptions.CE0339__SERVICE_NAME_CANNOT_BE_EMPTY).At(this);
            }

            // When the microflow supplies the settings, the URL is not validated here.
            if (!ConfigurationSettingsByMicroflow) {
                HttpConfiguration.Check(problems, "service URL");

                // A location written as anything other than a constant reference, such as a
                // literal string, is reported.
                if (HttpConfiguration.CustomLocation != null && LocationConstant == null) {
                    problems.AddError(ProblemDescriptions.CE6825__VALUE_MUST_BE_A_CONSTANT("Service URL")).At(this);
                }
            }

            if (ConfigurationMicroflow != null) {
                // Only two return types are accepted: a list of HTTP headers, or a
                // ConsumedODataConfiguration object. The object form supplies the URL and proxy
                // itself, so also setting a location or any proxy constant is an error.
                if (ConfigurationMicroflow.ReturnType != DataType.List(SystemModule.HttpHeaderId) && ConfigurationMicroflow.ReturnType != DataType.Object(SystemModule.ConsumedODataConfiguration)) {
                    problems.AddError(ProblemDescriptions.CE6808__ODATA_CONSUME_CONFIGURATION_MF_RETURN_TYPE).At(this).At(ConfigurationMicroflow);
                } else if (ConfigurationMicroflow.ReturnType == DataType.Object(SystemModule.ConsumedODataConfiguration)) {
                    if (HttpConfiguration.CustomLocation?.Expr != null || LocationConstant != null) {
                        problems.AddError(ProblemDescriptions.CE1135__SERVICE_MUST_SPECIFIED_USING_CONSTANT_CONFIGURATION_MICROFLOW_NOT_BOTH).At(this).At(ConfigurationMicroflow);
                    }

                    if (AnyProxyConstantSpecified) {
                        problems.AddError(ProblemDescriptions.CE0783__PROXY_SETTINGS_MUST_SPECIFIED_USING_CONSTANTS_CONFIGURATION_MICROFLOW_NOT_BOTH).At(this).At(ConfigurationMicroflow);
                    }
                }

                // The microflow may take no parameter, or exactly one of the HTTP response type.
                // Two parameters, or one parameter of another type, are reported.
                if (ConfigurationMicroflow.GetParameters().Count > 1 || ConfigurationMicroflow.GetParameters().Any(x => x.Type != SystemModuleDataTypes.HttpResponseType)) {
                    problems.AddError(ProblemDescriptions.CE6809__ODATA_CONSUME_AUTHENTICATION_MF_NO_ARGUMENT).At(this).At(ConfigurationMicroflow);
                }
            }

            // An identifier that does not resolve is treated like having no handler, so nothing is
            // checked.
            var errorHandlingMicroflow = ErrorHandlingMicroflowId is { } errorHandlingMid ? IdentifierUtil.Resolve<IMicroflow>(errorHandlingMid, this) : null;
            if (errorHandlingMicroflow != null) {
                var parameters = errorHandlingMicroflow.GetParameters();
                // The handler must return a string and take at most one parameter, which must be
                // of the HTTP response type.
                if (errorHandlingMicroflow.ReturnType != DataType.String || parameters.Count > 1 || parameters.Any(x => x.Type != SystemModuleDataTypes.HttpResponseType)) {
                    problems.AddError(ProblemDescriptions.CE6815__ODATA_CONSUME_ERROR_HANDLER_MF).At(this).At(errorHandlingMicroflow);
                }
            }

            // Constants are demanded only for an overridden proxy whose settings do not come from
            // the microflow. Host and port are both required, while username and password must be
            // given together or not at all.
            if (ProxyType == RequestProxyType.Override && ConfigurationSettingsByMicroflow == false) {
                if (ProxyHostId == null) {
                    problems.AddError(ProblemDescriptions.CE0182__PLEASE_SELECT_CONSTANT_FOR_PROXY_HOST).AtProperty(this, "proxy host");
                }

                if (ProxyPortId == null) {
                    problems.AddError(ProblemDescriptions.CE0183__PLEASE_SELECT_CONSTANT_FOR_PROXY_PORT).AtProperty(this, "proxy port");
                }

                if (ProxyUsernameId == null && ProxyPasswordId != null) {
                    problems.AddError(ProblemDescriptions.CE0184__PLEASE_SELECT_CONSTANT_FOR_PROXY_USERNAME_TO_GO_WITH_PROXY_PASSWORD).AtProperty(this, "proxy username");
                }

                if (ProxyPasswordId == null && ProxyUsernameId != null) {
                    problems.AddError(ProblemDescriptions.CE0185__PLEASE_SELECT_CONSTANT_FOR_PROXY_PASSWORD_TO_GO_WITH_PROXY_USERNAME).AtProperty(this, "proxy password");
                }

                // Only a port constant that resolves is type-checked. A missing port is already
                // reported above.
                var port = IdentifierUtil.Resolve(ProxyPortId, this);
                if (port != null && port.DataType != DataType.Integer) {
                    problems.AddError(ProblemDescriptions.CE0186__CONSTANT_FOR_PROXY_PORT_SHOULD_BE_INTEGER).AtProperty(this, "proxy port");
                }
            }

            if (TimeoutExpression == null) {
                problems.AddError(ProblemDescriptions.CE6893__TIMEOUT_CANNOT_BE_EMPTY).AtProperty(this, "timeout");
            }

            // Reading ParsedMetadata may parse the stored text at this point. Both metadata checks
            // are skipped when there is no metadata, and the attached task copies the parsed
            // version into ODataVersion.
            if (ParsedMetadata is { } parsedMetadata &&
                ODataVersion != parsedMetadata.ODataVersion) {
                problems.AddError(ProblemDescriptions.CE6631__ODATA_VERSION_MISMATCH(
                        parsedMetadata.ODataVersion.GetCaption(),
                        ODataVersion.GetCaption()))
                    .At(this)
                    .AddTasks(UpdateODataVersion);
            }

            // SupportsQuerySegment may be null, and only an explicit false triggers the error.
            if (ParsedMetadata is { } parsedMetadata1 &&
                UseQuerySegment &&
                parsedMetadata1.SupportsQuerySegment == false) {
                problems.AddError(ProblemDescriptions.CE6632__ODATA_QUERY_SEGMENT_NOT_SUPPORTED)
                    .At(this)
                    .AddTasks(DisableQuerySegment);
            }
        }
        
        /// <summary>
        /// Reduces a catalog lookup to a version and a metadata hash, then compares them with the
        /// stored values. A failed load or metadata read becomes a failed ServiceState, not an
        /// exception. A missing Api yields a null version, which counts as different from a stored
        /// version.
        /// </summary>
        public void SetMostRecentVersion(Result<LoadApiResult> loadApiResult) {
            var result =
                from catalogApi in loadApiResult
                let version = catalogApi.Api?.Version
                from metadata in catalogApi.Contracts.GetMetadata()
                let hash = MetadataHasher.From(metadata.ExpandMetadata, metadata.Includes)
                select (version, hash);

            UpdateServiceState(result);
        }

        /// <summary>
        /// This throws when the API is missing or its metadata cannot be read. References are read
        /// first because Read needs them. The contract is applied before the service details,
        /// because UpdateContract sets the state to NotAvailable and UpdateServiceDetails then sets it
        /// to Available.
        /// </summary>
        public void UpdateFrom(LoadApiResult loadApiResult) {
            if (loadApiResult.Api is null) {
                throw new InvalidOperationException("Failure to load API.");
            }

            // A failed metadata read throws here. The hash is computed the same way as in
            // SetMostRecentVersion, so later comparisons against MetadataHash line up.
            var (metadataContent, fileNames) = loadApiResult.Contracts.GetMetadata().ThrowIfFailed();
            var hash = MetadataHasher.From(metadataContent, fileNames);
            var metadataReferences = ODataMetadataReader.ReadReferences(metadataContent, fileNames).ToList();

            var metadata = ODataMetadataReader.Read(metadataContent, metadataReferences, hash);

            // Api is known to be non-null at this point because of the check above.
            var environmentType = EnvironmentTypeParser.FromString(loadApiResult.Api?.EnvironmentType());
            UpdateContract(loadApiResult.Api.Id, environmentType, metadata);
            UpdateServiceDetails(loadApiResult.Api);
        }
        
        /// <summary>
        /// Forwards to UpdateContract and leaves the name, version and catalog fields untouched, so
        /// ServiceState ends at NotAvailable.
        /// </summary>
        public void UpdateContractWithEndpoint(
            [NotNull] string endpointId,
            DomainModels.EnvironmentType environmentType,
            [NotNull] ODataMetadata metadata
        ) {
            UpdateContract(endpointId, environmentType, metadata);
        }

        /// <summary>
        /// This clears the catalog fields, has no endpoint, and leaves the service NotAvailable.
        /// </summary>
        public void UpdateContractWithoutEndpoint([NotNull] ODataMetadata metadata) {
            ApplicationId = "";
            CatalogUrl = "";
            MinimumMxVersion = "";
            RecommendedMxVersion = "";
            Validated = false;
            ValidatedEntities.Clear();
            ServiceState = Result.Success(RemoteServiceState.NotAvailable);
            UpdateContract(null, DomainModels.EnvironmentType.Unknown, metadata);
        }

        /// <summary>
        /// Takes the name, version and catalog link of a service version chosen from the Data Hub;
        /// its contract and endpoint follow through UpdateContractWithEndpoint.
        /// </summary>
        public void SetServiceDetails([NotNull] Zenranix.Modeler.DataHub.Catalog.DataHubServiceDetailsData serviceDetails) {
            // A missing catalog link is stored as an empty string, not null.
            ServiceName = serviceDetails.Name;
            Version = serviceDetails.Version;
            CatalogUrl = serviceDetails.CatalogUrl?.ToString() ?? "";
        }

        /// <summary>
        /// Copies the document name only when no service name is set, so an existing service name
        /// is kept.
        /// </summary>
        public void UpdateServiceName() {
            if (string.IsNullOrEmpty(ServiceName)) {
                ServiceName = Name;
            }
        }

        /// <summary>
        /// True only when ServiceState holds one of the three changed states.
        /// </summary>
        public override bool CanUpdate() =>
            ServiceState.Exists(s => s is RemoteServiceState.VersionChanged or RemoteServiceState.ContractChanged or RemoteServiceState.VersionAndContractChanged);

        /// <summary>
        /// Drops the cached parse so that metadata set after the cache was built is read again.
        /// </summary>
        public void Postprocess() {
            ResetParsedMetadata();
        }

        /// <summary>
        /// Matches by the remote ID built from the schema entity's entity set and name. Only
        /// entities with an OData source are considered, and the first match wins.
        /// </summary>
        public override Option<IEntity> GetEntity(DataContract.Schema.IEntity schemaEntity) => GetEntities()
            .Where(e => e.Source is IODataEntitySource source && source.RemoteId == DataContract.Schema.RemoteId.Create(schemaEntity.EntitySet, schemaEntity.Name))
           .FirstOrNone();


        /// <summary>
        /// Matches an enumeration by comparing its remote name with the schema enumeration's full
        /// name.
        /// </summary>
        public override Option<Enumerations.IEnumeration> GetEnumeration(DataContract.Schema.IEnumeration schemaEnumeration) => GetEnumerations()
            .Where(e => e.RemoteSource is ODataRemoteEnumerationSource source && source.RemoteName == schemaEnumeration.FullName)
            .FirstOrNone();

        /// <summary>
        /// For example, ODataVersion.OData3 gives odata3.
        /// </summary>
        public override string GetContractType() => ODataVersion.ToString().ToLower();

        /// <summary>
        /// Keeps only the entities whose OData source document identifier equals this service's
        /// identifier.
        /// </summary>
        protected override IEnumerable<IEntity> FilterEntities(IEnumerable<IEntity> entitiesToFilter) => entitiesToFilter
            .Where(entity => entity.Source is IODataEntitySource source && source.SourceDocumentId == Identifier);

        /// <summary>
        /// Registers a quick fix that edits the document through an updater, under the name Update
        /// OData version. ParsedMetadata is read when the action runs, not when it is registered.
        /// </summary>
        private void UpdateODataVersion(ITaskRegistry registry, IUpdaterFactory updaterFactory) {
            registry.RegisterAction("Set version as defined in the metadata", () => {
                updaterFactory.Create(GetProject()).UpdateDocument(
                    GetDocument(),
                    "Update OData version",
                    () => ODataVersion = ParsedMetadata.ODataVersion);
            });
        }

        /// <summary>
        /// Registers a quick fix that turns the flag off through a document update.
        /// </summary>
        private void DisableQuerySegment(ITaskRegistry registry, IUpdaterFactory updaterFactory) {
            registry.RegisterAction("Disable 'Use QuerySegment'", () => {
                updaterFactory.Create(GetProject()).UpdateDocument(
                    GetDocument(),
                    "Disable 'Use QuerySegment'",
                    () => UseQuerySegment = false);
            });
        }

        /// <summary>
        /// Copies the catalog details from the API and marks the service Available. It must run
        /// after UpdateContract, which sets NotAvailable. The validated-entity list is rebuilt and
        /// stays empty when the API reports none. A null icon keeps the existing icon.
        /// </summary>
        private void UpdateServiceDetails(Zenranix.Modeler.IntegrationOverview.ApiSearchResults.Api api) {
            ServiceName = api.Name;
            Version = api.Version;
            Validated = api.Validated;
            ValidatedEntities.Clear();
            api.ValidatedEntities()?.ForEach(entity => ValidatedEntities.Add(entity));
            CatalogUrl = api.ViewInCatalogUrl();

            ServiceState = Result.Success(RemoteServiceState.Available);

            var iconBytes = api.IconBytes();
            if (iconBytes != null) {
                Icon = iconBytes;
            }
        }

        /// <summary>
        /// Replaces the whole stored contract. Each reference is re-parented to this document, and
        /// a null SupportsQuerySegment turns the flag off. The parse cache is reset so that Schema
        /// reflects the new metadata.
        /// </summary>
        private void UpdateContract([CanBeNull] string endpointId, DomainModels.EnvironmentType environmentType, ODataMetadata metadata) {
            EndpointId = endpointId;
            EnvironmentType = environmentType;

            Metadata = metadata.Content;
            MetadataReferences.Clear();
            MetadataReferences.AddRange(metadata.MetadataReferences);
            MetadataReferences.ForEach(reference => reference.Container = this);
            MetadataHash = metadata.Hash;
            ODataVersion = metadata.ODataVersion;
            UseQuerySegment = metadata.SupportsQuerySegment ?? false;
            ServiceState = Result.Success(RemoteServiceState.NotAvailable);
            ResetParsedMetadata();
        }

        /// <summary>
        /// Both version and hash differ: VersionAndContractChanged. Only the version differs: VersionChanged.
        /// Only the hash differs: ContractChanged. Neither differs: Available.
        /// </summary>
        private void UpdateServiceState(Result<(string version, string hash)> update) {
            // A failed lookup stores its error message as a failed state and leaves the stored
            // version and hash unchanged. As an example, catalog version 2.0 against a stored 1.0
            // with equal hashes gives VersionChanged.
            if (update.Failed) {
                ServiceState = Result.Failure<RemoteServiceState>(update.ErrorMessage);
                return;
            }

            var (version, hash) = update.Value;
            Result<RemoteServiceState> serviceState;

            if (version != Version && hash != MetadataHash) {
                serviceState = RemoteServiceState.VersionAndContractChanged;
            } else if (version != Version) {
                serviceState = RemoteServiceState.VersionChanged;
            } else if (hash != MetadataHash) {
                serviceState = RemoteServiceState.ContractChanged;
            } else {
                serviceState = RemoteServiceState.Available;
            }

            ServiceState = serviceState;
        }

        /// <summary>
        /// Installs a fresh Lazy, so the next ParsedMetadata access parses again from the current
        /// fields.
        /// </summary>
        private void ResetParsedMetadata() {
            parsedMetadata = new Lazy<ODataMetadata>(BuildMetadata);
        }
    }
}
