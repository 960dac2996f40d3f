/*
 * Models a published OData service document: its settings, the URIs derived from them, its
 * generated feed and metadata text, and its validation. Every setting sits in an UndoAware or
 * UndoAwareList wrapper owned by this service, and the public properties read and write only
 * through these wrappers. Check runs a fixed series of private checks that add errors to the
 * problems sink. One of those errors offers a task that changes the document through an updater
 * from the lazily resolved factory. ExampleUri combines Path with the project's active
 * configuration, and GetODataMetadataString picks a builder from ODataVersion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Tasks;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Microflows;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.DIContainer;
using Zenranix.ModelSDK.Structures;
using Zenranix.Modeler.Undo;
using DIContainer = Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.Integration
{
	[UINameAttribute("Published OData")]
	[ModelClassAttribute("Rest", "PublishedOdataServiceImpl", SdkName="Rest$PublishedODataService")]
	public sealed class PublishedODataService : NamedDocument, IDocument, ICopyable, INamedDocumentObject, INamedObject, IDocumentObject, IDocumentedObject, IIdentifiable, ISecuredDocument, ISecuredElement, Zenranix.ModelSDK.Structures.IElement, INamedDocument, IDeletable, IStorageObject, IStorageUnit, IUndoManagerProvider, ICustomPropertiesProvider, IHasContext, IHasUsages, IHelpPageNameProvider
	{
		/// <summary>
		/// Placeholder that TokenUri embeds and ExampleUri replaces with the active configuration's
		/// application root URL.
		/// </summary>
		public const string applicationRootUrlToken = "{applicationRootUrl}";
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

		/// <summary>
		/// These wrappers are the only storage for the settings; each is created in the constructor
		/// with this service as owner.
		/// </summary>
		private readonly UndoAware<string> _namespace;
		private readonly UndoAware<string> _path;
		private readonly UndoAwareList<ModuleRoleIdentifier> allowedModuleRoleIds;
		private readonly UndoAware<string> _serviceName;
		private readonly UndoAwareList<PublishedODataResource> resources;
		private readonly UndoAware<bool> _publishAssociations;
		private readonly UndoAware<string> _version;
		private readonly UndoAware<MicroflowIdentifier> _authenticationMicroflowId;
		private readonly UndoAwareList<RestAuthenticationType> authenticationTypes;
		private readonly UndoAware<string> _summary;
		private readonly UndoAware<string> _description;
		private readonly UndoAware<bool> _replaceIllegalChars;
		private readonly UndoAware<bool> _useGeneralization;
		private readonly UndoAware<PublishedODataVersion> _oDataVersion;
		
		/// <summary>
		/// The factory is resolved from the service locator the first time Value is read, which
		/// happens only when a registered fix task runs; the internal setter lets another factory
		/// be supplied.
		/// </summary>
		internal Lazy<IUpdaterFactory> UpdaterFactory { get; set; } = new Lazy<IUpdaterFactory>(() => DIContainer.ServiceLocator.Resolve<IUpdaterFactory>());
		
		/// <summary>
		/// Derives starting values from the name: for name "Orders" the path starts as "Orders/v1"
		/// and the service name as "Orders", associations are published, version is 1.0.0 and the
		/// OData version is OData3.
		/// </summary>
		public PublishedODataService(IFolder container, string name) : base(container, name)
		{
			_namespace = new UndoAware<string>(this, PublishedODataService.DEFAULT_NAMESPACE, false);
			_path = new UndoAware<string>(this, name + "/v1", false);
			allowedModuleRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this, false);
			_serviceName = new UndoAware<string>(this, name, false);
			resources = new UndoAwareList<PublishedODataResource>(this, false);
			_publishAssociations = new UndoAware<bool>(this, true, false);
			_version = new UndoAware<string>(this, PublishedODataService.DEFAULT_VERSION, false);
			_authenticationMicroflowId = new UndoAware<MicroflowIdentifier>(this, null, false);
			// Unlike the other lists, this one starts with one entry, Basic (username and password), so a
			// new service asks for authentication by default.
			authenticationTypes = new UndoAwareList<RestAuthenticationType>(this, RestAuthenticationType.Basic);
			_summary = new UndoAware<string>(this, PublishedODataService.DEFAULT_SUMMARY, false);
			_description = new UndoAware<string>(this, PublishedODataService.DEFAULT_DESCRIPTION, false);
			_replaceIllegalChars = new UndoAware<bool>(this, false, false);
			_useGeneralization = new UndoAware<bool>(this, false, false);
			_oDataVersion = new UndoAware<PublishedODataVersion>(this, PublishedODataVersion.OData3, false);
		}
		
		/// <summary>
		/// For Path "Orders/v1" this gives "{applicationRootUrl}/odata/Orders/v1/", always ending
		/// in a slash.
		/// </summary>
		public string TokenUri => "{applicationRootUrl}/odata/" + Path + "/";
		/// <summary>
		/// The service counts as implicitly used as soon as it publishes at least one resource.
		/// </summary>
		public override bool UsedImplicitly => Resources.Any();
		/// <summary>
		/// A trailing "/" is stripped from the root URL first, so a root of "X/" and Path
		/// "Orders/v1" give "X/odata/Orders/v1/" with no doubled slash.
		/// </summary>
		public string ExampleUri { get { var urlBase = StringUtil.StripTrailing(this.GetProject().Settings.ConfigurationSettings.ActiveConfiguration.ApplicationRootUrl, "/"); return TokenUri.Replace(applicationRootUrlToken, urlBase); } }
		public string MetadataUri => UriUtil.Combine(ExampleUri, "$metadata");
		
		/// <summary>
		/// Builds the feed text anew on every call; nothing is cached.
		/// </summary>
		public string GetODataServiceFeedString()
		{
			return new ODataServiceFeedBuilder(this).Build();
		}

		/// <summary>
		/// OData4 goes through a metadata model and serializer, OData3 through a direct builder;
		/// any other version value yields an empty string.
		/// </summary>
		public string GetODataMetadataString()
		{
			switch (ODataVersion)
			{
				case PublishedODataVersion.OData4:
					return ODataV4MetadataSerializer.Serialize(new PublishedODataServiceMetadata(this));
				case PublishedODataVersion.OData3:
					return new ODataV3MetadataBuilder(this).Build();
			}
			return "";
		}
		
		public IList<UserRoleIdentifier> GetAllowedUserRoleIds()
		{
			return SecuredElementUtil.GetAllowedUserRoleIds(this);
		}
		
		/// <summary>
		/// Each check adds its own errors and none stops the others, so one run can report several
		/// unrelated problems.
		/// </summary>
		public override void Check(IProblems problems)
		{
			problems.AddErrorIfHasValue(ValidateServiceName(ServiceName)).At(this);
			problems.AddErrorIfHasValue(ValidateNamespaceName(NamespaceName)).At(this);
			CheckWithMicroflow(problems);
			problems.AddErrorIfHasValue(ValidatePath(Path)).At(this);
			CheckSecurity(problems);
			CheckServiceVersion(problems);
			CheckGeneralizations(problems);
			CheckResourceUniqueness(problems);
			CheckAssociationUniqueness(problems);
		}

		/// <summary>
		/// Two independent passes, first by exposed name and then by path; each group of duplicates
		/// becomes a single error attached to every resource in the group.
		/// </summary>
		private void CheckResourceUniqueness(IProblems problems)
		{
			Resources
				.DuplicatesAsDictionary(resource => resource.ExposedName)
				.ForEach(duplicateResource => problems.AddError(ProblemDescriptions.CE7035__PUBLISHED_ODATA_RESOURCE_WITH_SAME_EXPOSED_NAME_EXISTS)
						.AtMany(duplicateResource.Value));

			Resources
				.DuplicatesAsDictionary(resource => resource.Path)
				.ForEach(duplicateResource => problems.AddError(ProblemDescriptions.CE7036__PUBLISHED_ODATA_RESOURCE_WITH_SAME_EXPOSED_SET_NAME_EXISTS)
					.AtMany(duplicateResource.Value));
		}
		
		/// <summary>
		/// Skipped entirely when associations are not published. Pairs are grouped by the exposed
		/// name of their first item, and the error names the duplicated value.
		/// </summary>
		private void CheckAssociationUniqueness(IProblems problems)
		{
			if (!PublishAssociations) return;

			this.DataAssociationPairs()
				.DuplicatesAsDictionary(p => p.Item1.ExposedAssociationName)
				.ForEach(duplicate => problems.AddError(ProblemDescriptions.CE6506__DUPLICATE_EXPOSED_ASSOCIATION_NAME(duplicate.Key))
					.AtMany(duplicate.Value.Select(d => d.Item1)));
		}

		/// <summary>
		/// Only the direct generalization is looked up: if A specializes B and B specializes C,
		/// publishing A and B satisfies A, while B is checked separately and needs C among the
		/// resources.
		/// </summary>
		private void CheckGeneralizations(IProblems problems)
		{
			if (!UseGeneralization) return;
			foreach (var publishedEntity in Resources.Where(resource => resource.Entity.HasGeneralization).Select(resource => resource.Entity))
			{
				if (Resources.Any(resource => resource.Entity.Identifier.Equals(publishedEntity.Generalization.Identifier))) continue;
				problems.AddError(ProblemDescriptions.CE7031__GENERALIZATION_NOT_INCLUDED(publishedEntity.Name, publishedEntity.Generalization.Name)).At(this);
			}
		}

		/// <summary>
		/// Flags a null or empty version only; any other text passes here. The attached task sets
		/// the version to DEFAULT_VERSION through AddUpdateAction.
		/// </summary>
		private void CheckServiceVersion(IProblems problems)
		{
			if (String.IsNullOrEmpty(Version))
			{
				problems.AddError(ProblemDescriptions.CE7030__INVALID_PUBLISHED_ODATA_SERVICE_VERSION).At(this)
					.AddTasks(tRegistry =>
					{
						AddUpdateAction(tRegistry, "Set version to 1.0.0", () => { Version = DEFAULT_VERSION; });
					});
			}
		}

		/// <summary>
		/// When security is set to check nothing, no role checks run. Otherwise an empty role list
		/// is an error only while some authentication type is selected, and the selected roles are
		/// validated in either case.
		/// </summary>
		private void CheckSecurity(IProblems problems)
		{
			if (this.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing)
			{
				return;
			}
			if (AllowedRoleIds.Count == 0 && AuthenticationTypes.Any())
			{
				problems.AddError(ProblemDescriptions.CE0307__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED_FOR_ODATA_SERVICE_TO_BE_ACCESSIBLE("published OData service")).At(this);
			}
			SecuredElementUtil.CheckAllowedRolesValid(this, problems);
		}
		
		/// <summary>
		/// The registered action does not change anything itself; when invoked it runs the given
		/// change inside UpdateDocument, labelled with "Undo " plus the description, for example
		/// "Undo Set version to 1.0.0".
		/// </summary>
		private void AddUpdateAction(ITaskRegistry registry, string actionDescription, Action action)
		{
			registry.RegisterAction(actionDescription, () =>
			{
				UpdaterFactory.Value.Create(this.GetProject()).UpdateDocument(GetDocument(), $"Undo {actionDescription}", action);
			});
		}

		/// <summary>
		/// Compares each resource's data entity id with the given id using ==.
		/// </summary>
		public bool IsPublished(EntityIdentifier entityId)
		{
			return Resources.Any(r => r.DataEntity.EntityId == entityId);
		}

		/// <summary>
		/// Converts the stored authentication types with the project's security settings; only the
		/// ignored AuthenticationTypesRuntime property reads this.
		/// </summary>
		private IList<RestAuthenticationType> GetAuthenticationTypesRuntime()
		{
			return authenticationTypes.ToRuntime(this.GetProject().Security);
		}
		
		/// <summary>
		/// May resolve to null; CheckWithMicroflow reports that case as no microflow selected.
		/// </summary>
		public IMicroflow AuthenticationMicroflow => AuthenticationMicroflowId.Resolve(this);

		/// <summary>
		/// Passes this service to the view as the "service" parameter and returns the created view
		/// as the property descriptor.
		/// </summary>
		public ICustomTypeDescriptor GetCustomProperties()
		{
			var viewParameters = new ViewParameters();
			viewParameters.AddParameter("service", this);
			return (ICustomTypeDescriptor)ViewFactory.CreateView(ViewType.PublishedODataServiceProperties, viewParameters);
		}

		/// <summary>
		/// With security set to check nothing, any set microflow id is an error whatever the
		/// authentication types are. Otherwise the microflow rules apply only when Microflow is
		/// among the authentication types.
		/// </summary>
		private void CheckWithMicroflow(IProblems problems)
		{
			if (this.GetProject().Security.SecurityLevel == SecurityLevel.CheckNothing)
			{
				if (AuthenticationMicroflowId != null)
				{
					problems.AddError(ProblemDescriptions.CE6600__CUSTOM_AUTHENTICATION_IS_ENABLED).At(this);
				}
			}
			else if (authenticationTypes.Contains(RestAuthenticationType.Microflow))
			{
				var microflow = AuthenticationMicroflow;
				if (microflow == null)
				{
					problems.AddError(ProblemDescriptions.CE0333__PLEASE_SELECT_MICROFLOW_TO_USE_FOR_AUTHENTICATION).AtProperty(this, "Microflow");
				}
				else
				{
					if (!microflow.ReturnType.CanBeUsedAs(microflow, SystemModuleDataTypes.UserType))
					{
						problems.AddError(ProblemDescriptions.CE0334__AUTHENTICATION_MICROFLOW_SHOULD_RETURN_USER(microflow.Name)).At(this);
					}

					// Any parameter that is neither an HTTP request nor an HTTP response triggers
					// the error, so a microflow with no parameters passes.
					if (microflow.GetParameters().Where(arg => arg.Type != SystemModuleDataTypes.HttpResponseType && arg.Type != SystemModuleDataTypes.HttpRequestType).ToList().Any())
					{
						problems.AddError(ProblemDescriptions.CE6014__AUTHENTICATION_MICROFLOW_CAN_ONLY_TAKE_SYSTEM).At(this);
					}
				}
			}
		}

		/// <summary>
		/// Only null or empty counts as missing; a name of spaces passes this check.
		/// </summary>
		public static Option<ProblemDescription> ValidateServiceName(string serviceName)
		{
			if (string.IsNullOrEmpty(serviceName))
			{
				return Option.Some(ProblemDescriptions.CE0729__SERVICE_NAME_SHOULD_NOT_BE_EMPTY);
			}
			return Option.None;
		}

		public static Option<ProblemDescription> ValidateNamespaceName(string namespaceName)
		{
			if (!RestValidation.IsValidNamespaceName(namespaceName))
			{
				// The 512 in the message is the length rule RestValidation.IsValidNamespaceName
				// applies.
				return Option.Some(ProblemDescriptions.CE6526__NAMESPACE_NAME_SHOULD_START_WITH_LETTER_FOLLOWED_BY_LETTERS_DIGITS_OR_DOTS_WITH_MAXIMUM_LENGTH(512.ToString()));
			}
			return Option.None;
		}

		public static Option<ProblemDescription> ValidatePath(string path)
		{
			if (!RestValidation.IsValidUriPath(path, false, true))
			{
				return Option.Some(ProblemDescriptions.CE6527__LOCATION_SHOULD_BE_WELLFORMED_URI_STRING);
			}
			return Option.None;
		}

		/// <summary>
		/// Path containment is a substring test. Example: this "a/v1/Items/x", target "a/v1": the
		/// target path is removed, leaving "Items/x", whose first segment "Items" overlaps only if
		/// the target has a resource with Path "Items". Equal paths, or nothing left after removal,
		/// always overlap.
		/// </summary>
		public bool PathOverlaps(PublishedODataService target)
		{
			if (!this.Path.Contains(target.Path)) return false;
			if (this.Path == target.Path) return true;
			var invalidPathRemainder = this.Path.Replace(target.Path, "").TrimStart('/');
			if (string.IsNullOrEmpty(invalidPathRemainder)) return true;
			var invalidResourcePath = invalidPathRemainder.Split('/').First();
			return target.Resources.Any(x => x.Path == invalidResourcePath);
		}

		/// <summary>
		/// Uses an empty name, so the starting path becomes "/v1" and the service name is empty.
		/// </summary>
		[UsedImplicitly]
		private PublishedODataService(IFolder container) : this(container, "")
		{
		}
		
		#region Private Properties
		[ModelProperty("NamespaceName", RetentionType.Persisted, SdkName = "namespace")]
		public string NamespaceName
		{
			get
			{
				return this._namespace.Value;
			}

			set
			{
				this._namespace.Value = value;
			}
		}

		[ModelProperty("Path", RetentionType.Persisted, SdkName = "path")]
		public string Path
		{
			get
			{
				return this._path.Value;
			}

			set
			{
				this._path.Value = value;
			}
		}
		
		/// <summary>
		/// Computed on each read and not stored, as its retention type is Ignored.
		/// </summary>
		[ModelProperty("ODataServiceFeed", RetentionType.Ignored, SdkName = "serviceFeed")]
		private string ODataServiceFeedString => GetODataServiceFeedString();

		[ModelProperty("ODataMetadata", RetentionType.Ignored, SdkName = "metadata")]
		private string ODataMetadataString => GetODataMetadataString();

		/// <summary>
		/// Returns the undo-aware list itself, so callers that add or remove roles change the
		/// service directly.
		/// </summary>
		[ModelProperty("AllowedModuleRoles", RetentionType.Runtime, SdkName = "allowedModuleRoles")]
		public IList<ModuleRoleIdentifier> AllowedRoleIds => allowedModuleRoleIds;

		[ModelProperty("AllowedUserRoles", RetentionType.Ignored, SdkName = "allowedUserRoles")]
		private IList<UserRoleIdentifier> AllowedUserRoleIds => GetAllowedUserRoleIds();
		#endregion

		#region Public properties

		[ModelProperty("ServiceName", RetentionType.Runtime, SdkName = "serviceName")]
		public string ServiceName
		{
			get { return _serviceName.Value; }
			set { _serviceName.Value = value; }
		}

		/// <summary>
		/// Also the live list; adding or removing here changes what the feed, metadata and checks
		/// see.
		/// </summary>
		[ModelProperty("Resources", RetentionType.Persisted, SdkName = "resources")]
		public IList<PublishedODataResource> Resources => resources;

		[ModelProperty("PublishAssociations", RetentionType.Persisted, SdkName = "publishAssociations")]
		public bool PublishAssociations
		{
			get { return _publishAssociations.Value; }
			set { _publishAssociations.Value = value; }
		}
		
		[ModelProperty("Version", RetentionType.Persisted, SdkName = "version")]
		public string Version
		{
			get { return _version.Value; }
			set { _version.Value = value; }
		}

		/// <summary>
		/// A null id means no authentication microflow is set.
		/// </summary>
		[ModelProperty("AuthenticationMicroflow", RetentionType.Persisted, Optional = true, SdkName = "authenticationMicroflow")]
		public MicroflowIdentifier AuthenticationMicroflowId
		{
			get
			{
				return this._authenticationMicroflowId.Value;
			}

			set
			{
				this._authenticationMicroflowId.Value = value;
			}
		}

		/// <summary>
		/// The live list; including Microflow switches on the microflow checks in
		/// CheckWithMicroflow.
		/// </summary>
		[ModelProperty("AuthenticationTypes", RetentionType.Runtime, SdkName = "authenticationTypes")]
		public IList<RestAuthenticationType> AuthenticationTypes => authenticationTypes;

		[ModelProperty("AuthenticationTypesRuntime", RetentionType.Ignored, SdkName = "authenticationTypesRuntime")]
		private IList<RestAuthenticationType> AuthenticationTypesRuntime => GetAuthenticationTypesRuntime();

		[ModelProperty("Summary", RetentionType.Runtime, SdkName = "summary")]
		public string Summary
		{
			get { return _summary.Value; }
			set { _summary.Value = value; }
		}

		[ModelProperty("Description", RetentionType.Runtime, SdkName = "description")]
		public string Description
		{
			get { return _description.Value; }
			set { _description.Value = value; }
		}
		
		[ModelProperty("ReplaceIllegalChars", RetentionType.Persisted, SdkName = "replaceIllegalChars")]
		public bool ReplaceIllegalChars
		{
			get { return _replaceIllegalChars.Value; }
			set { _replaceIllegalChars.Value = value; }
		}

		[ModelProperty("UseGeneralization", RetentionType.Persisted, SdkName = "useGeneralization")]
		public bool UseGeneralization
		{
			get { return _useGeneralization.Value; }
			set { _useGeneralization.Value = value; }
		}
		

		/// <summary>
		/// Chooses which metadata builder GetODataMetadataString uses.
		/// </summary>
		[ModelProperty("ODataVersion", RetentionType.Persisted, SdkName = "oDataVersion")]
		public PublishedODataVersion ODataVersion
		{
			get { return _oDataVersion.Value; }
			set { _oDataVersion.Value = value; }
		}
		#endregion Public properties

		/// <summary>
		/// Reports one usage per allowed module role, then one for the authentication microflow id.
		/// </summary>
		public void CollectUsages(AddUsageCallback usages)
		{
			foreach (var moduleRoleId in AllowedRoleIds)
			{
				usages(this, moduleRoleId, "Allowed module roles");
			}
			usages(this, AuthenticationMicroflowId, "Authentication microflow");
		}

		public override string GetHelpPageName()
		{
			return "published-odata-services";
		}
	}
}
