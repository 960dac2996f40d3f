/*
 * Models a published OData service, optionally also served as GraphQL, as a modeler document. It
 * holds the service's URL path, namespace, security and authentication settings, and the entity
 * types, entity sets, microflows and enumerations it exposes. Every stored property sits behind an
 * UndoAware wrapper that the private constructor creates, so that constructor must run before any
 * property is touched. The Add and Remove methods keep entity types and entity sets consistent and
 * then call PublishedEnumerationFactory.UpdateEnumerations, so the published enumerations follow
 * the published content. Check runs a fixed series of validators that add errors, deprecations and
 * quick-fix tasks, and HasProblemsForOpenApiDoc reuses a subset of them.
 */
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.CallableDocument;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Deployment;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Enumerations;
using Zenranix.Modeler.Integration.RestServices.Publish;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Web;
using System.Xml.Serialization;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration.ODataServices.Publish
{
    [UINameAttribute("Published OData")]
    [ModelClassAttribute("ODataPublish", "PublishedODataService2", SdkName = "ODataPublish$PublishedODataService2")]
    public sealed class PublishedODataService : NamedDocument, ISecuredDocument, IHasRestAuthentication, IRequestHandlerDocument, IHasUsages
    {
        /// <summary>
        /// Placeholder root used by TokenUri and TokenMetadataUri, so a service URI can be shown
        /// before the real application root is known.
        /// </summary>
        public const string applicationRootUrlToken = "{applicationRootUrl}";

        /// <summary>
        /// Chains to the private constructor, which builds every backing field with its default.
        /// With init set to false, Path and ServiceName keep their empty defaults. Otherwise a name
        /// of "Orders" gives Path "odata/orders/v1/" and ServiceName "Orders".
        /// </summary>
        public PublishedODataService(IFolder container, string name, bool init = true)
            : this(container, name)
        {
            if (!init)
            {
                return;
            }
            // The initial path and service name are assigned through UndoManager.JustDo rather
            // than through direct property writes.
            UndoManager.JustDo(this, () =>
            {
                Path = "odata/" + name.ToLower() + "/v1/";
                ServiceName = name;
            });
        }

        /// <summary>
        /// These are read-only views over the storage lists. Callers change the content through the
        /// Add and Remove methods, which also refresh the published enumerations.
        /// </summary>
        public IEnumerable<EntityType> EntityTypes => EntityTypesStorage.ReadOnly();
        public IEnumerable<EntitySet> EntitySets => EntitySetsStorage.ReadOnly();
        public IEnumerable<PublishedMicroflow> Microflows => MicroflowsStorage.ReadOnly();

        /// <summary>
        /// This text also appears, lower-cased at its first letter, in the missing-role security
        /// error.
        /// </summary>
        public string DocumentTypeName => !SupportsGraphQL ? "Published OData service" : "Published OData/GraphQL service";
        /// <summary>
        /// Takes the text before the first slash, so "odata/orders/v1/" gives "odata". Path must
        /// contain a slash, because IndexOf returns -1 otherwise and the range then throws.
        /// ValidatePath reports a path without a trailing slash.
        /// </summary>
        public string HandlerName => Path[..Path.IndexOf("/", StringComparison.Ordinal)];
        public string DocHandlerName => "odata-doc";
        public string TokenUri => UriUtil.Combine(applicationRootUrlToken, Path);

        /// <summary>
        /// The document counts as used as soon as it publishes at least one entity set or
        /// microflow.
        /// </summary>
        public override bool UsedImplicitly => EntitySets.Any() || Microflows.Any();

        public string ExampleUri(string applicationRootUrl) => UriUtil.Combine(applicationRootUrl, Path);

        /// <summary>
        /// A null summary or one of up to 120 characters passes. A 121-character summary fails with
        /// a description naming the limit. NotNullWhen(false) lets callers read problemDescription
        /// without a null check after a failure.
        /// </summary>
        private static bool TryValidateSummary(string? value, [NotNullWhen(false)] out ProblemDescription? problemDescription)
        {
            problemDescription = null;
            const int maxLength = 120;
            if (value is null || value.Length <= maxLength)
            {
                return true;
            }
            problemDescription = ProblemDescriptions.CE6525__FOR_MAXIMUM_READABILITY_SUMMARY_SHOULD_NOT_BE_LONGER_THAN(maxLength.ToString());
            return false;
        }
        /// <summary>
        /// Applies the same 120-character rule as CheckSummary. It returns null when the value is
        /// valid and a blocking error carrying the problem message otherwise.
        /// </summary>
        public Validation? ValidateSummary(string? value)
        {
            if (!TryValidateSummary(value, out var problemDescription))
            {
                return Validation.BlockingError(problemDescription.Message);
            }
            return null;
        }
        /// <summary>
        /// The metadata endpoint sits under the service path, for example root + "odata/orders/v1/"
        /// + "$metadata". The documentation URIs instead insert DocHandlerName between the root and
        /// the path.
        /// </summary>
        public string MetadataUri(string applicationRootUrl) => UriUtil.Combine(ExampleUri(applicationRootUrl), "$metadata");
        public string OpenApiUri(string applicationRootUrl) => UriUtil.Combine(applicationRootUrl, DocHandlerName, Path, "openapi.json");
        public string GraphQLSchemaUri(string applicationRootUrl) => UriUtil.Combine(applicationRootUrl, DocHandlerName, Path, "schema.graphql");

        public string TokenMetadataUri => UriUtil.Combine(TokenUri, "$metadata");

        /// <summary>
        /// We cannot use injection here as this document does not get created on opening.
        /// It is only constructed during export, at which point it is not initialized with DI.
        /// </summary>
        private PublishedContract GetContract() => DIContainer.ServiceLocator.ObsoleteResolve<IODataContractGenerator>().Contract(this);

        /// <summary>
        /// Derives the allowed user roles from the document's allowed module roles through
        /// SecuredElementUtil. The result is recomputed on every call.
        /// </summary>
        public IList<UserRoleIdentifier> GetAllowedUserRoleIds() => SecuredElementUtil.GetAllowedUserRoleIds(this);

        /// <summary>
        /// These defaults seed the backing fields in the private constructor. DEFAULT_VERSION is
        /// also what the quick fix in CheckVersion writes.
        /// </summary>
        public const string DEFAULT_NAMESPACE = "DefaultNamespace";

        public const string DEFAULT_PATH = "";
        public const string DEFAULT_SERVICE_NAME = "";
        public const bool DEFAULT_PUBLISH_ASSOCIATIONS = true;
        public const string DEFAULT_VERSION = "1.0.0";
        public const string DEFAULT_SUMMARY = "";
        public const string DEFAULT_DESCRIPTION = "";
        public const bool DEFAULT_REPLACE_ILLEGAL_CHARS = false;
        public const bool DEFAULT_USE_GENERALIZATION = false;
        public const PublishedODataVersion DEFAULT_O_DATA_VERSION = PublishedODataVersion.OData4;
        public const bool DEFAULT_INCLUDE_METADATA_BY_DEFAULT = true;
        public const bool DEFAULT_SUPPORTS_GRAPH_QL = false;

        /// <summary>
        /// The runtime service name is currently the modelled ServiceName unchanged.
        /// </summary>
        private string? GetServiceNameRuntime() => ServiceName;

        /// <summary>
        /// Each model property below is backed by an UndoAware or UndoAwareList field. Its
        /// ModelProperty attribute gives the stored property name, the SDK name and the retention
        /// type.
        /// </summary>
        private readonly UndoAware<string> _namespace;
        [ModelProperty("Namespace", RetentionType.Cloned, SdkName = "namespace")]
        public string NamespaceName
        {
            get { return _namespace.Value; }
            set { _namespace.Value = value; }
        }

        private readonly UndoAware<string> _path;
        [ModelProperty("Path", RetentionType.Cloned, SdkName = "path")]
        public string Path
        {
            get { return _path.Value; }
            set { _path.Value = value; }
        }

        /// <summary>
        /// Exposed as a mutable list, so role changes are made directly on it. CheckSecurity and
        /// CollectUsages both read it.
        /// </summary>
        private readonly UndoAwareList<ModuleRoleIdentifier> allowedModuleRoleIds;
        [ModelProperty("AllowedModuleRoles", RetentionType.Safe, SdkName = "allowedModuleRoles")]
        public IList<ModuleRoleIdentifier> AllowedRoleIds
        {
            get { return allowedModuleRoleIds; }
        }

        /// <summary>
        /// Internal, computed property that is recalculated on each read. It is not independently
        /// editable.
        /// </summary>
        [ModelProperty("AllowedUserRoles", RetentionType.Internal, SdkName = "allowedUserRoles")]
        private IList<UserRoleIdentifier> AllowedUserRoleIds => GetAllowedUserRoleIds();

        private readonly UndoAware<string> _serviceName;
        [ModelProperty("ServiceName", RetentionType.Safe, SdkName = "serviceName")]
        public string ServiceName
        {
            get { return _serviceName.Value; }
            set { _serviceName.Value = value; }
        }

        /// <summary>
        /// Internal, derived value. It is computed from ServiceName through GetServiceNameRuntime.
        /// </summary>
        [ModelProperty("ServiceNameRuntime", RetentionType.Internal, SdkName = "serviceNameRuntime")]
        private string? ServiceNameRuntime => GetServiceNameRuntime();

        // Rename this to EntityTypes when we completely disable access to the old storage location
        private readonly UndoAwareList<EntityType> entityTypes;
        /// <summary>
        /// Kept private so that outside code goes through AddEntityTypes and RemoveEntityTypes,
        /// which also refresh the enumerations.
        /// </summary>
        [ModelProperty("EntityTypes", RetentionType.Cloned, SdkName = "entityTypes", Mergeable = true)]
        private IList<EntityType> EntityTypesStorage => entityTypes;

        // Rename this to EntitySets when we completely disable access to the old storage location
        private readonly UndoAwareList<EntitySet> entitySets;
        /// <summary>
        /// Private for the same reason as EntityTypesStorage. AddEntitySets also adds the matching
        /// entity types.
        /// </summary>
        [ModelProperty("EntitySets", RetentionType.Cloned, SdkName = "entitySets", Mergeable = true)]
        private IList<EntitySet> EntitySetsStorage => entitySets;

        /// <summary>
        /// Changed through AddMicroflows and RemoveMicroflows. Both refresh the enumerations
        /// because microflow parameters and return types can use enumerations.
        /// </summary>
        private readonly UndoAwareList<PublishedMicroflow> microflows;
        [ModelProperty("Microflows", RetentionType.Cloned, SdkName = "microflows", Mergeable = true)]
        private IList<PublishedMicroflow> MicroflowsStorage => microflows;

        /// <summary>
        /// Public and refreshed by PublishedEnumerationFactory.UpdateEnumerations after each
        /// content change, based on the document's current content.
        /// </summary>
        private readonly UndoAwareList<PublishedEnumeration> enumerations;
        [ModelProperty("Enumerations", RetentionType.Cloned, SdkName = "enumerations", Mergeable = true)]
        public IList<PublishedEnumeration> Enumerations => enumerations;

        private readonly UndoAware<bool> _publishAssociations;
        [ModelProperty("PublishAssociations", RetentionType.Cloned, SdkName = "publishAssociations")]
        public bool PublishAssociations
        {
            get { return _publishAssociations.Value; }
            set { _publishAssociations.Value = value; }
        }

        private readonly UndoAware<string> _version;
        [ModelProperty("Version", RetentionType.Cloned, SdkName = "version")]
        public string Version
        {
            get { return _version.Value; }
            set { _version.Value = value; }
        }

        /// <summary>
        /// Optional. CheckWithMicroflow only validates it when the Microflow authentication type is
        /// selected, and reports an error if it is set while security is off.
        /// </summary>
        private readonly UndoAware<MicroflowIdentifier?> _authenticationMicroflowId;
        [ModelProperty("AuthenticationMicroflow", RetentionType.Cloned, SdkName = "authenticationMicroflow", Optional = true)]
        public MicroflowIdentifier? AuthenticationMicroflowId
        {
            get { return _authenticationMicroflowId.Value; }
            set { _authenticationMicroflowId.Value = value; }
        }

        /// <summary>
        /// The constructor starts this list with Basic only. When the list is empty, CheckSecurity
        /// does not require any allowed roles.
        /// </summary>
        private readonly UndoAwareList<RestAuthenticationType> authenticationTypes;
        [ModelProperty("AuthenticationTypes", RetentionType.Safe, SdkName = "authenticationTypes")]
        public IList<RestAuthenticationType> AuthenticationTypes => authenticationTypes;

        /// <summary>
        /// Internal view that maps the selected authentication types through the project's security
        /// settings on every read.
        /// </summary>
        [ModelProperty("AuthenticationTypesRuntime", RetentionType.Internal, SdkName = "authenticationTypesRuntime")]
        private IList<RestAuthenticationType> AuthenticationTypesRuntime => GetAuthenticationTypesRuntime();

        private readonly UndoAware<string> _summary;
        [ModelProperty("Summary", RetentionType.Safe, SdkName = "summary")]
        public string Summary
        {
            get { return _summary.Value; }
            set { _summary.Value = value; }
        }

        private readonly UndoAware<string> _description;
        [ModelProperty("Description", RetentionType.Safe, SdkName = "description")]
        public string Description
        {
            get { return _description.Value; }
            set { _description.Value = value; }
        }

        private readonly UndoAware<bool> _replaceIllegalChars;
        [ModelProperty("ReplaceIllegalChars", RetentionType.Cloned, SdkName = "replaceIllegalChars")]
        public bool ReplaceIllegalChars
        {
            get { return _replaceIllegalChars.Value; }
            set { _replaceIllegalChars.Value = value; }
        }

        private readonly UndoAware<bool> _useGeneralization;
        [ModelProperty("UseGeneralization", RetentionType.Cloned, SdkName = "useGeneralization")]
        public bool UseGeneralization
        {
            get { return _useGeneralization.Value; }
            set { _useGeneralization.Value = value; }
        }

        private readonly UndoAware<PublishedODataVersion> _oDataVersion;
        [ModelProperty("ODataVersion", RetentionType.Cloned, SdkName = "oDataVersion")]
        public PublishedODataVersion ODataVersion
        {
            get { return _oDataVersion.Value; }
            set { _oDataVersion.Value = value; }
        }

        /// <summary>
        /// Internal, computed on every read by resolving the contract generator through the service
        /// locator.
        /// </summary>
        [ModelProperty("Contract", RetentionType.Internal, SdkName = "contract")]
        private PublishedContract Contract => GetContract();

        private readonly UndoAware<bool> _includeMetadataByDefault;
        [ModelProperty("IncludeMetadataByDefault", RetentionType.Cloned, SdkName = "includeMetadataByDefault")]
        public bool IncludeMetadataByDefault
        {
            get { return _includeMetadataByDefault.Value; }
            set { _includeMetadataByDefault.Value = value; }
        }

        private readonly UndoAware<bool> _supportsGraphQL;
        [ModelProperty("SupportsGraphQL", RetentionType.Cloned, SdkName = "supportsGraphQL")]
        public bool SupportsGraphQL
        {
            get { return _supportsGraphQL.Value; }
            set { _supportsGraphQL.Value = value; }
        }

        /// <summary>
        /// Returns true if any of these checks fails: path validity, exposed name or association
        /// name uniqueness, entity selection or member uniqueness of an entity type, or an
        /// unpublished data type in a microflow or its parameters. The evaluation short-circuits at
        /// the first failure. Summary, version, security and GraphQL checks do not take part.
        /// </summary>
        public bool HasProblemsForOpenApiDoc() => ValidatePath(Path).HasValue ||
                                  ValidateExposedNameUniqueness().Any() ||
                                  ValidateAssociationUniqueness().Any() ||
                                  EntityTypes.Any(e => e.ValidateSelectedEntity().HasValue || e.ValidateMemberUniqueness().Any()) ||
                                  Microflows.Any(m => m.ValidateDataTypeIsPublished().HasValue || m.Parameters.Any(p => p.ValidateDataTypeIsPublished().HasValue));

        [SuppressMessage("Design", "MA0051:Method is too long", Justification = "Quite a few possible problems that need to be checked")]
        public override void Check(IProblems problems)
        {
            // The checks run in a fixed order and each one appends its problems to the same
            // collection.
            base.Check(problems);
            ProblemsUtil.AddErrorIfHasValue(problems, ValidateServiceName(ServiceName))
                .At(this);
            ProblemsUtil.AddErrorIfHasValue(problems, ValidateNamespaceName(NamespaceName, ODataVersion))
                .At(this);

            CheckWithMicroflow(problems);

            var pathProblemMaybe = ValidatePath(Path);
            // Only the problem description is passed to AddErrorIfHasValue, and the error is
            // attached to the "Location" property. A second location, supplied by the URI prefix
            // validation, is attached below when present.
            var pathProblem = ProblemsUtil.AddErrorIfHasValue(problems, Option.Map(pathProblemMaybe, p => p.Item1)).At(this, "Location");
            OptionUtil.Do(pathProblemMaybe,
                p => OptionUtil.Do(p.Item2, loc => pathProblem.At(loc)));

            CheckSummary(problems);
            CheckSecurity(problems);
            CheckVersion(problems);
            CheckGeneralizations(problems);
            problems.AddProblems(ValidateExposedNameUniqueness());
            problems.AddProblems(ValidateAssociationUniqueness());
            CheckPublishedMicroflows(problems);
            CheckSupportsGraphQL(problems);

        }

        private void CheckSummary(IProblems problems)
        {
            if (!TryValidateSummary(Summary, out var problemDescription))
            {
                problems.AddError(problemDescription)
                    .At(this);
            }
        }

        /// <summary>
        /// With GraphQL on, microflows, entity types, entity sets and enumerations share one name
        /// space compared case-insensitively. For example, microflow "Orders" and entity set
        /// "orders" produce one CE2881 error located at both. Otherwise entity-type clashes
        /// (CE7035) and entity-set clashes (CE7036) are checked separately. The microflow and
        /// enumeration names take part in both checks.
        /// </summary>
        private IEnumerable<Problem> ValidateExposedNameUniqueness()
        {
            if (SupportsGraphQL)
            {
                // For GraphQL, we need to ensure unique names also for entities and enumerations, so add these
                return Microflows.Select(m => (m.ExposedName, (IDocumentObject)m))
                    .Concat(EntityTypes.Select(m => (m.ExposedName, (IDocumentObject)m)))
                    .Concat(EntitySets.Select(m => (m.ExposedName, (IDocumentObject)m)))
                    .Concat(Enumerations.Select(m => (m.ExposedName, (IDocumentObject)m)))
                    .GroupBy(v => v.Item1, StringComparer.OrdinalIgnoreCase)
                    .Where(v => v.Skip(1).Any())
                    .Select(v =>
                    {
                        Problem problem = new(ProblemSeverity.Error, ProblemDescriptions.CE2881__EXPOSED_NAME_OCCURS_MORE_THAN_ONCE_THIS_SERVICE(v.First().Item1));
                        problem.AtMany(v.Select(loc => loc.Item2));
                        return problem;
                    });
            }
            else
            {
                // Each microflow contributes its exposed name and, when non-empty, its alternative
                // exposed name, so one microflow can yield two entries.
                var allMicroflows = Microflows.SelectMany(r =>
                    new[] { ((IDocumentObject)r, r.ExposedName), ((IDocumentObject)r, r.AlternativeExposedName) }
                      .Where(v => !string.IsNullOrEmpty(v.Item2))).ToList();

                //enumerations are currently always an operation, so no alternative name is needed
                var allOperations = Enumerations.Select(r => ((IDocumentObject)r, r.ExposedName)).ToList();

                // Duplicates among microflows and enumerations alone already appear in the CE7035
                // query. When any exist, the CE7036 query below leaves microflows and enumerations
                // out, so those clashes are not reported a second time. In that case clashes
                // between an entity set and a microflow or enumeration are not reported by the set
                // query.
                var duplicatesOps = allMicroflows.Concat(allOperations).DuplicatesAsDictionary(v => v.Item2);

                return (
                    from duplicate in EntityTypesStorage.Select(r => ((IDocumentObject)r, r.ExposedName)).Concat(allMicroflows).Concat(allOperations).DuplicatesAsDictionary(v => v.Item2)
                    select new Problem(ProblemSeverity.Error, ProblemDescriptions.CE7035__PUBLISHED_ODATA_ENTITY_WITH_SAME_EXPOSED_NAME_EXISTS).AtMany(duplicate.Value.Select(v => v.Item1)) as Problem)
                .Concat(
                from duplicate in EntitySetsStorage.SelectMany(r => new[] { ((IDocumentObject)r, r.ExposedName), ((IDocumentObject)r, r.AlternativeExposedName) }.Where(v => !string.IsNullOrEmpty(v.Item2)))
                    .Concat(duplicatesOps.Any() ? Enumerable.Empty<(IDocumentObject, string)>() : allMicroflows.Concat(allOperations))
                    .DuplicatesAsDictionary(v => v.Item2)
                select new Problem(ProblemSeverity.Error, ProblemDescriptions.CE7036__PUBLISHED_ODATA_ENTITY_WITH_SAME_EXPOSED_SET_NAME_EXISTS).AtMany(duplicate.Value.Select(v => v.Item1)) as Problem);
            }

        }

        /// <summary>
        /// Runs only when associations are published. Association ends are grouped by exposed
        /// association name, and each name used more than once yields one CE6506 error located at
        /// every end that carries it.
        /// </summary>
        private IEnumerable<Problem> ValidateAssociationUniqueness()
        {
            if (!PublishAssociations)
            {
                return Array.Empty<Problem>();
            }
            return this.PublishedAssociationEndPairs().DuplicatesAsDictionary(p => p.Item1.ExposedAssociationName).Select(duplicate =>
                new Problem(ProblemSeverity.Error, ProblemDescriptions.CE6506__DUPLICATE_EXPOSED_ASSOCIATION_NAME(duplicate.Key)).AtMany(duplicate.Value.Select(d => d.Item1)) as Problem);
        }

        /// <summary>
        /// For each published entity type whose entity has a generalization, that direct
        /// generalization must also be published. For example, publishing Car with parent Vehicle
        /// but not Vehicle gives CE7031. Ancestors further up are covered when the parent itself is
        /// in the list and gets checked in turn.
        /// </summary>
        private void CheckGeneralizations(IProblems problems)
        {
            if (!UseGeneralization)
            {
                return;
            }
            foreach (var entityType in EntityTypesStorage.Where(entityType => entityType.Entity.HasGeneralization))
            {
                var publishedEntity = entityType.Entity;
                if (EntityTypesStorage.Any(t => t.EntityId.Equals(publishedEntity.Generalization.Identifier)))
                {
                    continue;
                }
                problems.AddError(ProblemDescriptions.CE7031__GENERALIZATION_NOT_INCLUDED(publishedEntity.Name, publishedEntity.Generalization.Name))
                    .At(this);
            }
        }

        /// <summary>
        /// An empty or null version is an error with a quick fix that sets "1.0.0". The OData 3
        /// deprecation is added independently, so one call can report both.
        /// </summary>
        private void CheckVersion(IProblems problems)
        {
            if (string.IsNullOrEmpty(Version))
            {
                problems.AddError(ProblemDescriptions.CE7030__INVALID_PUBLISHED_ODATA_SERVICE_VERSION)
                    .At(this).AddTasks((registry, updaterFactory) =>
                    {
                        AddUpdateAction(registry, updaterFactory, "Set version to 1.0.0", () =>
                        {
                            Version = DEFAULT_VERSION;
                        });
                    });
            }

            if (ODataVersion == PublishedODataVersion.OData3)
            {
                problems.AddDeprecation(ProblemDescriptions.CE7414__ODATA_3_DEPRECATED).AtProperty(this, "OData version");
            }
        }

        /// <summary>
        /// Security checks are skipped entirely when the project's security level is CheckNothing.
        /// The project lookup assumes the document belongs to a project.
        /// </summary>
        private void CheckSecurity(IProblems problems)
        {
            if (this.GetProject()!.Security.SecurityLevel == SecurityLevel.CheckNothing)
            {
                return;
            }

            // Roles are only required when some authentication type is selected. With no
            // authentication types, an empty role list raises no error here.
            if (AllowedRoleIds.Count == 0 && AuthenticationTypes.Any())
            {
                problems.AddError(ProblemDescriptions.CE0307__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED_FOR_ODATA_SERVICE_TO_BE_ACCESSIBLE(DocumentTypeName.LowerCaseFirst()))
                    .At(this);
            }
            SecuredDocumentUtil.CheckAllowedRolesValid(this, problems);
        }

        /// <summary>
        /// Published microflows are not allowed on OData 3 services. Version 4 services have no
        /// such restriction here.
        /// </summary>
        private void CheckPublishedMicroflows(IProblems problems)
        {
            if (ODataVersion == PublishedODataVersion.OData3 && Microflows.Any())
            {
                problems.AddError(ProblemDescriptions.CE7061__PUBLISHED_MICROFLOWS_ODATA_3).At(this);
            }
        }

        /// <summary>
        /// A GraphQL service must publish associations. It must also publish at least one entity
        /// set whose entity type has no PublishedId member, and the error is raised when every
        /// entity set has one or when there are no entity sets.
        /// </summary>
        private void CheckSupportsGraphQL(IProblems problems)
        {
            if (SupportsGraphQL)
            {
                if (!PublishAssociations)
                {
                    problems.AddError(ProblemDescriptions.CE8055__SERVICE_THAT_SUPPORTS_GRAPHQL_MUST_PUBLISH_ASSOCIATIONS_LINK).AtProperty(this, "Associations");
                }

                EntitySet? leastReadableEntity = this.EntitySets.Where(e => !e.EntityType.ChildMembers.OfType<PublishedId>().Any()).FirstOrDefault();

                if (leastReadableEntity is null)
                {
                    problems.AddError(ProblemDescriptions.CE5693__SERVICE_THAT_SUPPORTS_GRAPHQL_MUST_PUBLISH_LEAST_READABLE_ENTITY).AtProperty(this, "Supports GraphQL");
                }
            }
        }

        /// <summary>
        /// Registers a quick-fix task. When run, it applies the action to this document through an
        /// updater created for the project, with an undo label of "Undo" plus the action text.
        /// </summary>
        private void AddUpdateAction(ITaskRegistry registry, IUpdaterFactory updaterFactory, LocalizableString actionDescription, Action action) => registry.RegisterAction(
            actionDescription,
            () => updaterFactory.Create(GetProject()).UpdateDocument(
                GetDocument(),
                Localizations.I18n("Undo {0}", actionDescription),
                action ));

        /// <summary>
        /// Looks only at published entity types, so an entity published as a type without a set
        /// still counts.
        /// </summary>
        public bool IsPublished(EntityIdentifier entityId) => EntityTypesStorage.Any(r => r.EntityId == entityId);

        public bool IsPublished(EnumerationIdentifier enumerationId) => Enumerations.Any(e => e.EnumerationId == enumerationId);


        /// <summary>
        /// Collects the enumerations in use. These come from entity-type attributes that publish an
        /// enumeration as an enumeration rather than as a string, and from microflow parameter and
        /// return types with null ids dropped. The set removes duplicates, so an enumeration used
        /// both ways appears once.
        /// </summary>
        public HashSet<EnumerationIdentifier> UsedEnumerationIds => EntityTypes
            .SelectMany(r => r.ChildMembers.OfType<PublishedAttribute>())
            .Where(d => d.DataType.IsEnumeration && !d.EnumerationAsString)
            .Select(d => d.DataType.EnumerationId)
            .Concat(Microflows.SelectMany(m => m.Parameters.Select(p => p.DataType.EnumerationId).Append(m.ReturnType.EnumerationId).WhereNotNull()))
            .ToSet();

        private IList<RestAuthenticationType> GetAuthenticationTypesRuntime() => authenticationTypes.ToRuntime(GetProject()!.Security);
        /// <summary>
        /// Null when no authentication microflow id is set.
        /// </summary>
        public IMicroflow? AuthenticationMicroflow => AuthenticationMicroflowId?.Resolve(this);

        /// <summary>
        /// With security off, any configured authentication microflow is an error. With security on
        /// and Microflow authentication selected, a microflow must be chosen and must return
        /// something usable as a System user. Its parameters are also restricted to HttpRequest,
        /// HttpResponse and a list of HttpHeader.
        /// </summary>
        private void CheckWithMicroflow(IProblems problems)
        {
            if (GetProject()!.Security.SecurityLevel == SecurityLevel.CheckNothing)
            {
                if (AuthenticationMicroflowId != null)
                {
                    problems.AddError(ProblemDescriptions.CE6600__CUSTOM_AUTHENTICATION_IS_ENABLED).At(this);
                }
            }
            else
            {
                if (AuthenticationTypes.Contains(RestAuthenticationType.Microflow))
                {
                    IMicroflow? authenticationMicroflow = AuthenticationMicroflow;
                    if (authenticationMicroflow is null)
                    {
                        problems.AddError(ProblemDescriptions.CE0333__PLEASE_SELECT_MICROFLOW_TO_USE_FOR_AUTHENTICATION).AtProperty(this, "Microflow");
                        // Without a microflow the return-type and parameter checks below cannot
                        // run, so the method stops after this error.
                        return;
                    }

                    if (authenticationMicroflow.ReturnType.CanBeUsedAs(authenticationMicroflow, SystemModuleDataTypes.UserType) == false)
                    {
                        problems.AddError(ProblemDescriptions.CE0334__AUTHENTICATION_MICROFLOW_SHOULD_RETURN_USER(authenticationMicroflow.Name)).At(this);
                    }

                    DataType httpHeadersListType = DataType.List(SystemModule.HttpHeaderId);
                    var parameters = authenticationMicroflow.GetParameters();
                    int numberOfHttpRequestParameters = parameters.Count(arg => arg.Type == SystemModuleDataTypes.HttpRequestType);
                    int numberOfHeaderListParameters = parameters.Count(arg => arg.Type == httpHeadersListType);
                    var unsupportedParameters = parameters.Where(arg => arg.Type != SystemModuleDataTypes.HttpRequestType
                                                                        && arg.Type != SystemModuleDataTypes.HttpResponseType
                                                                        && arg.Type != httpHeadersListType)
                                                          .ToList();

                    // For example, (HttpRequest) or (HttpRequest, HttpResponse) passes, while
                    // (HttpRequest, List of HttpHeader) or two HttpRequest parameters fails.
                    // HttpResponse parameters are not counted, so the number of them is not
                    // limited here.
                    bool hasBadParameters = unsupportedParameters.Count != 0 || // contains unsupported parameters
                                             numberOfHttpRequestParameters > 1 || // has more than one param of type HttpRequest
                                             numberOfHeaderListParameters > 1 || // has more than one param of type List<Config$HttpHeader>
                                             (numberOfHttpRequestParameters == 1 && numberOfHeaderListParameters == 1); // has both HttpRequest and List<HttpHeader> params
                    if (hasBadParameters)
                    {
                        problems.AddError(ProblemDescriptions.CE6014__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM).At(authenticationMicroflow).At(this);
                    }
                }
            }
        }

        /// <summary>
        /// Only null or empty is rejected, so a name made of spaces passes this check.
        /// </summary>
        public static Option<ProblemDescription> ValidateServiceName(string? serviceName)
        {
            if (string.IsNullOrEmpty(serviceName))
            {
                return Option.Some(ProblemDescriptions.CE0729__SERVICE_NAME_SHOULD_NOT_BE_EMPTY);
            }
            return Option.None;
        }

        /// <summary>
        /// Validity and the maximum identifier length depend on the OData version. The error
        /// message includes the length limit for the chosen version.
        /// </summary>
        public static Option<ProblemDescription> ValidateNamespaceName(string? namespaceName, PublishedODataVersion oDataVersion)
        {
            if (!ODataValidation.IsValidNamespaceName(namespaceName, oDataVersion))
            {
                return Option.Some(ProblemDescriptions.CE6526__NAMESPACE_NAME_MUST_BE_VALID(ODataValidation.IdentifierMaxLength(oDataVersion).ToString()));
            }
            return Option.None;
        }

        /// <summary>
        /// Rules are tried in order and the first failure wins, so only one path problem is ever
        /// reported. Only the URI prefix rule supplies an extra location. For example,
        /// "odata/orders/v1/" passes, "/odata/x/" fails the leading-slash rule, and "odata/x" or
        /// "odata/x//" fails the trailing-slash rule.
        /// </summary>
        private Option<(ProblemDescription Description, Option<ILocation> Location)> ValidatePath(string path)
        {
            var project = this.GetProject()!;

            if (RestValidation.ValidateUriPrefix(path, project) is var (message, location))
            {
                return (message, Option.From(location));
            }
            if (!RestValidation.IsValidUriPath(path, allowSlash: true))
            {
                return (ProblemDescriptions.CE6527__LOCATION_SHOULD_BE_WELLFORMED_URI_STRING, Option.None);
            }
            if (path.StartsWith("/"))
            {
                return (ProblemDescriptions.CE6550__PATH_SHOULD_NOT_START_WITH_A_SLASH, Option.None);
            }
            if (path.EndsWith("/") is false || path.EndsWith("//"))
            {
                return (ProblemDescriptions.CE6552__LOCATION_SHOULD_END_WITH_A_SLASH, Option.None);
            }

            return Option.None;
        }

        /// <summary>
        /// Reports whether this service's path collides with target's. Paths are compared by
        /// substring containment rather than by prefix.
        /// </summary>
        public bool PathOverlaps(PublishedODataService target)
        {
            if (!Path.Contains(target.Path))
            {
                return false;
            }
            if (Path == target.Path)
            {
                return true;
            }

            // Check for new exposed name overlaps and therefore conflicting endpoint name
            string endpointName = Path.Replace(target.Path, "").TrimStart('/');
            // Nothing is left after removing the target path and leading slashes. For example,
            // target "a/" and this "a/a/" lose both occurrences and count as overlapping.
            if (string.IsNullOrEmpty(endpointName))
            {
                return true;
            }
            // Only the first segment after the target path can clash. For example, this
            // "odata/orders/v1/customers/" against target "odata/orders/v1/" gives "customers",
            // which overlaps if target publishes an entity set or microflow exposed under that
            // name or its alternative name.
            string invalidPath = endpointName.Split('/')[0];
            return target.EntitySets.Any(x => x.ExposedName == invalidPath || x.AlternativeExposedName == invalidPath) ||
                    target.Microflows.Any(x => x.ExposedName == invalidPath || x.AlternativeExposedName == invalidPath);
        }

        /// <summary>
        /// The sets are added first, then each set's entity type that is not yet stored. The
        /// enumerations are refreshed last, so they reflect the new types.
        /// </summary>
        public void AddEntitySets(params EntitySet[] entitySetsToAdd)
        {
            EntitySetsStorage.AddRange(entitySetsToAdd);
            List<EntityType> entityTypeToAdd = entitySetsToAdd.Select(entitySet => entitySet.EntityType).Where(e => !EntityTypesStorage.Contains(e)).ToList();
            EntityTypesStorage.AddRange(entityTypeToAdd);

            PublishedEnumerationFactory.UpdateEnumerations(this);
        }

        /// <summary>
        /// Removing sets leaves their entity types published. Use RemoveEntityTypes to drop both.
        /// </summary>
        public void RemoveEntitySets(params EntitySet[] entitySetsToRemove)
        {
            EntitySetsStorage.RemoveMany(entitySetsToRemove);

            PublishedEnumerationFactory.UpdateEnumerations(this);
        }

        public void AddEntityTypes(params EntityType[] entityTypesToAdd)
        {
            EntityTypesStorage.AddRange(entityTypesToAdd);
            PublishedEnumerationFactory.UpdateEnumerations(this);
        }

        /// <summary>
        /// Removing an entity type also removes its entity set, if it has one, so no set is left
        /// pointing at an unpublished type.
        /// </summary>
        public void RemoveEntityTypes(params EntityType[] entityTypesToRemove)
        {
            EntityTypesStorage.RemoveMany(entityTypesToRemove);
            EntitySetsStorage.RemoveMany(entityTypesToRemove.Select(e => e.EntitySet).WhereNotNull());
            PublishedEnumerationFactory.UpdateEnumerations(this);
        }

        /// <summary>
        /// Reordering changes only the list order, so the enumerations are not refreshed.
        /// </summary>
        public void MoveEntityTypeUp(EntityType entityType) => EntityTypesStorage.MoveUp(entityType);

        public void MoveEntityTypeDown(EntityType entityType) => EntityTypesStorage.MoveDown(entityType);

        public void AddMicroflows(params PublishedMicroflow[] microflowsToAdd)
        {
            MicroflowsStorage.AddRange(microflowsToAdd);

            PublishedEnumerationFactory.UpdateEnumerations(this);
        }

        public void RemoveMicroflows(params PublishedMicroflow[] microflowsToRemove)
        {
            MicroflowsStorage.RemoveMany(microflowsToRemove);

            PublishedEnumerationFactory.UpdateEnumerations(this);
        }

        public void MoveMicroflowUp(PublishedMicroflow microflow) => MicroflowsStorage.MoveUp(microflow);

        public void MoveMicroflowDown(PublishedMicroflow microflow) => MicroflowsStorage.MoveDown(microflow);

        /// <summary>
        /// Creates every backing field with its DEFAULT_ value. The authentication type list starts
        /// with Basic, and no authentication microflow is set. The path starts empty, so
        /// HandlerName cannot be used until a path is assigned.
        /// </summary>
        private PublishedODataService(IFolder container, string name)
            : base(container, name)
        {
            _namespace = new UndoAware<string>(this, DEFAULT_NAMESPACE, false);
            _path = new UndoAware<string>(this, DEFAULT_PATH, false);
            allowedModuleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
            _serviceName = new UndoAware<string>(this, DEFAULT_SERVICE_NAME, false);
            entityTypes = new UndoAwareList<EntityType>(this);
            entitySets = new UndoAwareList<EntitySet>(this);
            microflows = new UndoAwareList<PublishedMicroflow>(this);
            enumerations = new UndoAwareList<PublishedEnumeration>(this);
            _publishAssociations = new UndoAware<bool>(this, DEFAULT_PUBLISH_ASSOCIATIONS, false);
            _version = new UndoAware<string>(this, DEFAULT_VERSION, false);
            _authenticationMicroflowId = new UndoAware<MicroflowIdentifier?>(this, null, false);
            authenticationTypes = new UndoAwareList<RestAuthenticationType>(this, new[] { RestAuthenticationType.Basic });
            _summary = new UndoAware<string>(this, DEFAULT_SUMMARY, false);
            _description = new UndoAware<string>(this, DEFAULT_DESCRIPTION, false);
            _replaceIllegalChars = new UndoAware<bool>(this, DEFAULT_REPLACE_ILLEGAL_CHARS, false);
            _useGeneralization = new UndoAware<bool>(this, DEFAULT_USE_GENERALIZATION, false);
            _oDataVersion = new UndoAware<PublishedODataVersion>(this, DEFAULT_O_DATA_VERSION, false);
            _includeMetadataByDefault = new UndoAware<bool>(this, DEFAULT_INCLUDE_METADATA_BY_DEFAULT, false);
            _supportsGraphQL = new UndoAware<bool>(this, DEFAULT_SUPPORTS_GRAPH_QL, false);
        }

        /// <summary>
        /// Builds an instance with an empty name and all defaults. It skips the path and
        /// service-name initialisation done by the public constructor.
        /// </summary>
        [UsedImplicitly]
        private PublishedODataService(IFolder container)
            : this(container, "")
        {
        }

        /// <summary>
        /// Reports each allowed module role and the authentication microflow id as usages of this
        /// document, under the labels shown in the editor. The microflow id is passed even when it
        /// is null.
        /// </summary>
        public void CollectUsages(AddUsageCallback addUsage)
        {
            foreach (var roleId in AllowedRoleIds)
            {
                addUsage(this, roleId, "Allowed module roles", null, null, true, false);
            }
            addUsage(this, AuthenticationMicroflowId, "Authentication microflow", null, null, true, false);
        }

        /// <summary>
        /// Name of the help page linked from this document.
        /// </summary>
        public override string GetHelpPageName() => "published-odata-services";
    }
}
