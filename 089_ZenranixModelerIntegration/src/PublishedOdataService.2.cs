/*
 * Models a published OData service document. It derives URIs from a template that holds a root
 * placeholder, writes the service feed and metadata to files, and adds security and version rules
 * to the base checks. Allowed module roles live in an undo-aware list that is replaced as a whole
 * through the undo manager and reported as usages. Both save methods do nothing for an empty path;
 * otherwise they delete any existing file and write fresh text.
 */
using System.Collections.Generic;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Zenranix.Modeler.DomainModels;
using Zenranix.Common;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Integration
{
	[UINameAttribute("Published Odata")]
	[ModelClassAttribute("Rest", "PublishedOdataServiceImpl")]
	public class PublishedOdataService : PublishedOdataServiceBase, IPublishedOdataService
	{
		public PublishedOdataService(IFolder container, string name)
			: base(container, name)
		{
			this._allowedRoleIds = new UndoAwareList<ModuleRoleIdentifier>(this);
		}

		[UsedImplicitly]
		public PublishedOdataService(IFolder container)
			: this(container, "")
		{
		}

		/// <summary>
		/// Template URI that keeps the root as a placeholder. ExampleUri and SaveServiceFeed
		/// replace it with the active configuration's root URL.
		/// </summary>
		public override string TokenUri => $"{{applicationRootUrl}}/odata/{Path}/";

		public override string ExampleUri
		{
			get
			{
				var activeConfiguration = this.GetProject().Settings.ConfigurationSettings.ActiveConfiguration;
				// The trailing slash is stripped so that joining with the template's "/odata/"
				// part does not produce a double slash.
				var rootUri = activeConfiguration.ApplicationRootUrl.StripTrailing("/");

				return TokenUri.Replace(applicationRootUrlToken, rootUri);
			}
		}

		public string MetadataUri => UriUtil.Combine(ExampleUri, "$metadata");

		[Browsable(false)]
		public string ODataServiceFeedString => new ODataServiceFeedBuilder(this).Build();

		[Browsable(false)]
		public string ODataMetadataString => new ODataMetadataBuilder(this).Build();

		public void SaveServiceFeed(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			if (File.Exists(path))
			{
				File.Delete(path);
			}

			var activeConfiguration = this.GetProject().Settings.ConfigurationSettings.ActiveConfiguration;
			var rootUri = activeConfiguration.ApplicationRootUrl.StripTrailing("/");

			// Only the feed gets the root substituted; the metadata is written exactly as built.
			var feed = ODataServiceFeedString.Replace(applicationRootUrlToken, rootUri);
			File.WriteAllText(path, feed);
		}

		public void SaveMetadata(string path)
		{
			if (string.IsNullOrEmpty(path))
			{
				return;
			}

			if (File.Exists(path))
			{
				File.Delete(path);
			}

			File.WriteAllText(path, ODataMetadataString);
		}

		public override void CollectUsages(AddUsageCallback usages)
		{
			base.CollectUsages(usages);

			foreach (var identifier in this.AllowedRoleIds)
			{
				usages(this, identifier, "");
			}
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			CheckSecurity(problems);
			CheckServiceVersion(problems);
		}

		private void CheckServiceVersion(IProblems problems)
		{
			// A null or empty version is an error. It offers a quick action that sets 1.0.0 inside
			// UndoManager.PropDo.
			if (string.IsNullOrEmpty(Version))
			{
				problems.AddError(ProblemDescriptions.CE7030__INVALID_PUBLISHED_ODATA_SERVICE_VERSION)
					.At(this)
					.AddTasks(tRegistry => tRegistry.RegisterAction(
						"Set version to 1.0.0",
						Result.Success<Action>(() =>
						{
							UndoManager.PropDo(
								this, "Version",
								() => { this.Version = "1.0.0"; });
						})));
			}
		}

		private void CheckSecurity(IProblems problems)
		{
			// Security level 0 skips every role check.
			if (this.GetProject().Security.SecurityLevel == 0)
			{
				return;
			}
			// The missing-role error applies only when at least one authentication type is set;
			// with none, an empty role list is accepted.
			if (AllowedRoleIds.Count == 0 && AuthenticationTypes.Any())
			{
				problems.AddError(ProblemDescriptions.CE0307__AT_LEAST_ONE_ALLOWED_ROLE_MUST_BE_SELECTED_FOR_ODATA_SERVICE_TO_BE_ACCESSIBLE).At(this);
			}
			SecuredDocumentUtil.CheckAllowedRolesValid(this, problems);
		}

		[ModelPropertyAttribute("AllowedModuleRoles", RetentionType.Required)]
		public IList<ModuleRoleIdentifier> AllowedRoleIds => this._allowedRoleIds;

		public void SetAllowedRoles(IEnumerable<ModuleRoleIdentifier> roleIds)
		{
			// Clearing and refilling the list both happen inside a single PropDo call named
			// "allowed roles".
			UndoManager.PropDo(
				this, "allowed roles",
				() =>
				{
					this._allowedRoleIds.Clear();
					this._allowedRoleIds.AddRange(roleIds);
				});
		}

		public IList<UserRoleIdentifier> AllowedUserRoleIds => this.GetAllowedUserRoleIds();

		public override string GetHelpPageName()
		{
			return "published-odata-services";
		}

		/// <summary>
		/// Matches by entity id across all resources, regardless of any resource's name or path.
		/// </summary>
		public bool IsPublished(EntityIdentifier entityId) => this.Resources.Any(r => ((IDataEntityBase)r.DataEntity).EntityId == entityId);

		public ICustomTypeDescriptor GetCustomProperties()
		{
			var parameters = new ViewParameters();
			parameters.AddParameter("service", this);
			return (ICustomTypeDescriptor)ViewFactory.CreateView(ViewType.PublishedODataServiceProperties, parameters);
		}

		private readonly UndoAwareList<ModuleRoleIdentifier> _allowedRoleIds;
	}
}
