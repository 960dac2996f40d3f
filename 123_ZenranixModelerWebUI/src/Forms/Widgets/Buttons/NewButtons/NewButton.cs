/*
 * A create button that stores an undo-aware entity reference and page settings, and checks and
 * serialises them. EntityPath converts to and from the stored reference, and Entity resolves the
 * path's end point. Check, GetAllowedRoles and GetPageSettingsConfig all read that entity. The
 * nested path config allows at most one association step, and the step must have a specific
 * reference shape. Both the SDK JSON and the client widget JSON carry the path and the page
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.DomainModels.Paths;
using Zenranix.Modeler.DomainModels.Refs;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.Common;
using Zenranix.Modeler.WebUI.Forms.Documents.BuildingBlocks;
using Zenranix.Modeler.WebUI.Forms.Documents.PageTemplates;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.Documents.Snippets;
using Zenranix.Modeler.WebUI.Forms.Exporter;
using Zenranix.Modeler.WebUI.Forms.Elements;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;
using Newtonsoft.Json;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.Buttons.NewButtons
{
	[ModelClass("Forms", "NewButton")]
	[UINameAttribute("Create button")]
	[SupportedOn(typeof(Page), typeof(Snippet), typeof(BuildingBlock), typeof(PageTemplate))]
	public sealed class NewButton : Button, IPageSettingsContainer
	{
		[ModelProperty("Entity", RetentionType.Deprecated)]
		public EntityIdentifier OldEntityId { get; set; }

		[ModelProperty("EntityPath", RetentionType.Deprecated)]
		internal EntityPath OldEntityPath { get; set; }

		/// <summary>
		/// Reads and writes go through EntityRefStorage, which also makes this button the container
		/// of the assigned reference.
		/// </summary>
		private readonly UndoAware<EntityRef> _entityRef;
		[ModelProperty("EntityRef", RetentionType.Document)]
		private EntityRef EntityRefStorage
		{
			get { return _entityRef.Value; }
			set
			{
				_entityRef.Value = value;
				// Assigning null clears the reference and sets no container.
				if (value != null)
					value.Container = this;
			}
		}

		private PageSettings pageSettings;
		[ModelProperty("FormSettings", RetentionType.Document)]
		public PageSettings PageSettings
		{
			get { return pageSettings; }
			set
			{
				// A null value is rejected. The constructor already creates default settings, so
				// Check, WriteSdkProperties and WriteWidgetProperties call PageSettings without a
				// null check.
				if (value == null)
				{
					throw new ArgumentNullException("value");
				}
				pageSettings = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// Builds the undo-aware reference and the default page settings. The public constructor
		/// chains here before it sets the caption.
		/// </summary>
		private NewButton(Elements.IWidgetContainer container) : base(container)
		{
			_entityRef = new UndoAware<EntityRef>(this, null);
			pageSettings = new PageSettings(this, null);
		}

		public NewButton(Elements.IWidgetContainer container, bool init = true) : this(container)
		{
			if (init)
			{
				// Callers that pass init as false, such as loaders, skip setting the default
				// caption texts.
				UndoManager.JustDo(this, () => InitCaption("New", "Nieuw"));
			}
		}

		public override string GetHelpPageName()
		{
			return "new-button";
		}

		/// <summary>
		/// Moves the deprecated path into the reference storage. When OldEntityPath is null, the
		/// reference becomes null.
		/// </summary>
		internal void ConvertEntityPath()
		{
			EntityRefStorage = OldEntityPath?.ToRef();
		}

		public static IEntityPathConfig PathConfig { get; } = new Config();
		private class Config : IEntityPathConfig
		{
			public Result IsValidAssociation(IHasContext context, EntityPath pathSoFar, IAssociation association)
			{
				// Any path that already has a step is rejected. Valid paths are therefore a root
				// entity, or a root entity plus one association.
				if (pathSoFar.HasSteps)
				{
					return Result.Failure("Following multiple associations is not allowed for a create button.");
				}
				var entity = IdentifierUtil.Resolve(pathSoFar.EndPointId, context);
				var otherEntity = association.OtherSide(entity);
				if (otherEntity == null)
				{
					return Result.Failure("Other side of association '{0}' does not exist.", association.Identifier);
				}
				// All three conditions must hold: the association has type Reference, its owner is
				// Default, and the entity on the far side owns it. A ReferenceSet association, for
				// example, fails with this message.
				return Result.Conditional(association.Type == AssociationType.Reference && association.Owner == AssociationOwner.Default && otherEntity.IsOwnerOf(association),
					"The association '" + association.Identifier + "' cannot be used here. " +
					"The 'New' button expects an association with type 'Reference' and owner 'Default' that ends in '" + entity.Identifier + "'."
				);
			}

			/// <summary>
			/// Every path is accepted here, so the entity list in NewButtonForm offers every root
			/// entity; only association steps are filtered.
			/// </summary>
			public Result IsValidPath(IHasContext context, IEntity enclosingEntity, EntityPath entityPath)
			{
				return Result.Success();
			}
		}

		public EntityPath EntityPath
		{
			get
			{
				return EntityRefStorage?.ToPath();
			}
			set
			{
				EntityRefStorage = EntityRefStorage.FromPath(value);
			}
		}

		public IEntity Entity
		{
			get
			{
				var path = EntityPath;
				// For a path with one association, this is the entity on the far side of that
				// association.
				return path == null ? null : IdentifierUtil.Resolve(path.EndPointId, this);
			}
		}

		public override bool HasRolesRestrictions => true;
		public override IEnumerable<UserRoleIdentifier> GetAllowedRoles()
		{
			var userRoleIds = PageSettings.Page.GetAllowedUserRoleIds();
			// With no entity selected yet, the page's roles are returned as for GridNewButton.
			if (GetProject().Security.SecurityLevel != SecurityLevel.CheckEverything || this.Entity == null)
				return userRoleIds;
			// The result lists the roles reached through create-allowed access rules, kept only if
			// the page also allows them. For example, page roles {A, B} and rule roles {B, C} give
			// {B}. Intersect also drops duplicates.
			return this.Entity.AccessRules
					.Where(accessRule => accessRule.AllowCreate)
					.SelectMany(rule => GetProject().ComputeAllowedUserRoles(rule.ModuleRoleIds))
					.Intersect(userRoleIds);
		}

		protected override void WriteSdkProperties(ITypeCache typeCache, JsonWriter writer, bool onlyPublic)
		{
			base.WriteSdkProperties(typeCache, writer, onlyPublic);
			// In the public-only form, only the base properties are written.
			if (onlyPublic)
				return;
			writer.WritePropertyName("entityRef");
			// A missing reference is written as JSON null, so the entityRef property is always
			// present.
			if (EntityRefStorage == null)
				writer.WriteNull();
			else
				EntityRefStorage.WriteSdkObject(typeCache, writer, onlyPublic);
			writer.WritePropertyName("pageSettings");
			PageSettings.WriteSdkObject(typeCache, writer, onlyPublic);
		}

		protected override string GetSdkTypeName()
		{
			return "Pages$NewButton";
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			{
				if (EntityPath == null)
				{
					problems.LegacyAddError("Select the entity of which this button should create an object.").AtProperty(this, "Entity (path)");
				}
				else
				{
					var enclosingEntity = this.GetContextEntity();
					// A path with an association needs a context entity to start from. Without
					// one, the path config check is skipped.
					if (EntityPath.HasSteps && enclosingEntity == null)
					{
						problems.LegacyAddError("The entity path cannot contain an association because there is no entity available to start from.").AtProperty(this, "Entity (path)");
					}
					else
					{
						problems.AddErrorIfFailed(PathConfig.Check(this, enclosingEntity, EntityPath)).AtProperty(this, "Entity (path)");
					}
				}
			}
			// The page settings are checked whether or not the entity path is valid.
			PageSettings.Check(problems);
		}

		public PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
		{
			// Only this button's own settings object is recognised, compared by reference. Any
			// other settings object throws. The page is configured with the button's entity as its
			// context and must accept an argument.
			if (settings == pageSettings)
			{
				return new PageSettingsConfig("Page")
				{
					ContextEntity = Entity,
					MustAcceptArgument = true
				};
			}
			throw new InvalidOperationException();
		}

		protected override string GetClientWidgetType()
		{
			return "mxui.widget.NewButton";
		}

		protected override void WriteWidgetProperties(JsonWriter writer, IExportContext context)
		{
			base.WriteWidgetProperties(writer, context);
			pageSettings.WritePropertiesObject(writer, context.LanguageCode, "pageSettings");
			// The path is sent to the client as its string form.
			writer.WriteProperty("path", EntityPath.ToString());
		}
	}
}
