using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.DomainModels;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Security;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WebUI.Forms.ControlBars;
using Zenranix.Modeler.WebUI.Forms.Documents.Pages;
using Zenranix.Modeler.WebUI.Forms.PageSettingss;

namespace Zenranix.Modeler.WebUI.Forms.Widgets.EntityWidgets.Grids.Common.ControlBars.NewButtons
{
	/// <summary>
	/// The grid control bar button that creates an object of its entity (the grid's entity or a
	/// specialization of it) and opens it in a page, or in a new row of the grid.
	/// </summary>
	[ModelClass("Forms", "GridNewButton", SdkName = "Pages$GridNewButton"), UINameAttribute("New button")]
	public sealed class GridNewButton : GridControlBarButton, IPageSettingsContainer
	{
		private readonly UndoAware<EntityIdentifier> _entityId;
		private readonly UndoAware<NewButtonEditLocation> _editLocation;
		private readonly UndoAware<bool> _isPersistent;
		private PageSettings pageSettings;

		private GridNewButton(IControlBar container) : base(container)
		{
			_entityId = new UndoAware<EntityIdentifier>(this, null);
			_editLocation = new UndoAware<NewButtonEditLocation>(this, NewButtonEditLocation.Form);
			_isPersistent = new UndoAware<bool>(this, false);
			pageSettings = new PageSettings(this, null);
		}

		public GridNewButton(GridControlBar container, bool init) : this(container)
		{
			if (init)
				UndoManager.JustDo(this, () => InitCaption("New", "Nieuw"));
		}

		public GridNewButton(GridControlBar container, string languageCode) : this(container)
		{
			UndoManager.JustDo(this, () => Caption.Set(languageCode, "New"));
		}

		/// <summary>
		/// The entity of which the button creates an object.
		/// </summary>
		[ModelProperty("Entity", RetentionType.Model, SdkName = "entity", Optional = true)]
		public EntityIdentifier EntityId
		{
			get { return _entityId.Value; }
			set { _entityId.Value = value; }
		}

		public IEntity Entity
		{
			get { return EntityId.ApplyResolve(this); }
			set { EntityId = value?.Identifier; }
		}

		/// <summary>
		/// Where the new object is edited: in a page, or in a row added at the top or bottom of
		/// the grid.
		/// </summary>
		[ModelProperty("EditLocation", RetentionType.Persistent, SdkName = "editLocation", IsPublic = true)]
		public NewButtonEditLocation EditLocation
		{
			get { return _editLocation.Value; }
			set { _editLocation.Value = value; }
		}

		/// <summary>
		/// The new object is committed as soon as it is created, before the page is shown.
		/// </summary>
		[ModelProperty("IsPersistent", RetentionType.Persistent, SdkName = "isPersistent")]
		public bool IsPersistent
		{
			get { return _isPersistent.Value; }
			set { _isPersistent.Value = value; }
		}

		[ModelProperty("FormSettings", RetentionType.Model, SdkName = "pageSettings")]
		public PageSettings PageSettings
		{
			get { return pageSettings; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				pageSettings = value;
				value.Container = this;
			}
		}

		/// <summary>
		/// Has the new object edited in the given page.
		/// </summary>
		public void SetEditInForm(PageIdentifier pageId)
		{
			EditLocation = NewButtonEditLocation.Form;
			PageSettings.PageId = pageId;
		}

		/// <summary>
		/// When a page is chosen for another button of the control bar, the new buttons that edit in
		/// a page but have none yet get the same page.
		/// </summary>
		public static void SetTargetPageForButtonsIn(Page page, IGridControlBar controlBar)
		{
			if (page == null)
				return;
			foreach (var newButton in controlBar.Items.OfType<GridNewButton>())
			{
				if (newButton.EditLocation == NewButtonEditLocation.Form && newButton.PageSettings.PageId == null)
					newButton.PageSettings.PageId = page.Identifier;
			}
		}

		public PageSettingsConfig GetPageSettingsConfig(PageSettings settings)
		{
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

		public override bool HasRolesRestrictions => true;

		/// <summary>
		/// Without CheckEverything security the page's roles are returned as they are; otherwise only
		/// the roles that may both open the page and create the entity.
		/// </summary>
		public override IEnumerable<UserRoleIdentifier> GetAllowedRoles()
		{
			var userRoleIds = PageSettings.Page.GetAllowedUserRoleIds();
			if (GetProject().Security.SecurityLevel != SecurityLevel.CheckEverything || Entity == null)
				return userRoleIds;
			return Entity.AccessRules
				.Where(accessRule => accessRule.AllowCreate)
				.SelectMany(rule => GetProject().ComputeAllowedUserRoles(rule.ModuleRoleIds))
				.Intersect(userRoleIds);
		}

		public override void Check(IProblems problems)
		{
			base.Check(problems);
			if (Entity == null)
			{
				problems.LegacyAddError("Select the entity of which this button should create an object.").AtProperty(this, "Entity");
				return;
			}
			if (EditLocation == NewButtonEditLocation.Form)
				PageSettings.Check(problems);
		}

		protected override string GridFunction => "Create";

		protected override bool ButtonOperatesOnSelection() => false;

		public override string GetNamePrefix() => "newButton";

		public override string GetHelpPageName() => "new-button";
	}
}
