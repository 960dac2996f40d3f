using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Grids;
using Zenranix.Modeler.Utility.Undo;

namespace Zenranix.Modeler.Security
{

	/// <summary>
	/// Shared base class for access forms of microflows and pages.
	/// </summary>
	public abstract class AccessFormPart : IModuleSecurityFormTabPage
	{
		protected readonly ModuleSecurity document;
		private readonly string typeName;
		private readonly bool usedImplicitly;
		protected readonly IEnumerable<ISecuredDocument> documents;

		protected string GridPropName
		{
			// Includes every module role name, so the grid's property name changes when roles are
			// added, removed or renamed.
			get { return typeName + " of " + document.Container.Name + " " + document.ModuleRoles.Select(r => r.Name).CommaSeparated(); }
		}

		protected AccessRow SelectedAccessRow { get; private set; }

		protected AccessFormPart(ModuleSecurity document, IEnumerable<ISecuredDocument> documents, string typeName, bool usedImplicitly)
		{
			this.documents = documents;
			this.document = document;
			this.typeName = typeName;
			this.usedImplicitly = usedImplicitly;
		}

		protected virtual IList<AccessRow> GetAccessRoles()
		{
			// An empty public-id set means IsPublic is false for every row, so no cell is ever
			// marked yellow by this base class.
			return documents.Select(securedDocument => new AccessRow(new HashSet<IIdentifier>(), securedDocument)).ToList();
		}

		public virtual void CollectControls(TabPageSpec tabPage, bool editable)
		{
			var msg = "Note: Changes you make here modify the corresponding " + typeName.LowerCaseFirst() + "s.";
			if (!usedImplicitly)
			{
				// The note only mentions yellow cells when at least one row would actually be
				// yellow, matching the BackColor rule below.
				if (this.GetAccessRoles().Any(r => !r.IsPublic && r.ModuleRoles.Any()))
				{
					msg += Environment.NewLine + "Yellow cells indicate " + typeName.LowerCaseFirst() + "s that have roles assigned to them but are never used from the client API.";
				}
			}
			tabPage.AddLabel(msg);
			tabPage.AddGrid(GridPropName, GetAccessRoles, InitAccessGrid, 400).Editable(editable).Resizable(true);
		}

		protected virtual void InitAccessGrid(Controls.Grids.IEtoGridConfig<AccessRow> config)
		{
			config.FullRowSelect = false;
			config.MultiSelect = true;
			config.AddIconColumn("", 25, r => ImageRegistry.GetEto(r.Document)).FixedWidth(true).Frozen(true);
			config.AddTextColumn(typeName, 200, r => r.Document.Name).FixedWidth(true).Frozen(true);

			foreach (var mr in this.document.ModuleRolesSorted)
			{
				// Copied per iteration so each column's lambdas keep their own role.
				var moduleRoleCopy = mr;
				// Yellow marks a non-public document that still has this role, i.e. roles assigned
				// but unused from the client API.
				config.AddCheckBoxColumn(mr.Name, 100, r => r.HasModuleRole(moduleRoleCopy))
					.FixedWidth(true)
					.Set((r, b) => r.GrantModuleRole(moduleRoleCopy, b))
					.BackColor(r => !usedImplicitly && !r.IsPublic && r.HasModuleRole(moduleRoleCopy) ? Eto.Drawing.Colors.Yellow : Eto.Drawing.Colors.White);
			}

			config.AddToolEditButton(ar =>
				{
					DocumentUtil.Edit(ar.Document);
				}, "Edit", null)
				.Caption("Open " + typeName.ToLowerInvariant());
			config.SelectionChanged += OnAccessGridSelectionChanged;
		}

		protected virtual void OnAccessGridSelectionChanged(List<AccessRow> rows)
		{
			// Usage lookup needs exactly one row; zero or several selected rows clear the
			// selection to null.
			SelectedAccessRow = rows.Count == 1 ? rows[0] : null;
		}

		public virtual void DeleteModuleRole(ModuleRole role)
		{
			foreach (var a in GetAccessRoles())
				a.Remove(role);
		}

		public virtual void DuplicateModuleRole(ModuleRole original, ModuleRole newModuleRole)
		{
			// The new role gets access wherever the original had it, giving the copy the same
			// access as the original.
			foreach (var r in GetAccessRoles())
			{
				if (r.ModuleRoles.Contains(original.Identifier))
					r.GrantModuleRole(newModuleRole, true);
			}
		}

		public virtual void AddModuleRole(ModuleRole role)
		{
			// nop
		}

		public void Shown()
		{

		}

		public virtual void RenameModuleRole(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
		{
			foreach (var row in GetAccessRoles())
			{
				row.Rename(oldId, newId);
			}
		}
	}	

	public abstract class AccessFormPartWithUsage : AccessFormPart
	{
		private Controls.Grids.Grid<Usage> gridUsages;
		private readonly HashSet<IIdentifier> publicIds;
		private readonly IUsages usages;

		protected AccessFormPartWithUsage(ModuleSecurity document, IEnumerable<ISecuredDocument> documents, string typeName, bool usedImplicitly):
			base(document, documents, typeName, usedImplicitly)
		{
			// Usages are collected once when the part is constructed; later model changes are not
			// reflected in publicIds or the usage grid.
			this.usages = document.GetProject().CollectUsages();
			this.publicIds = usages.IdsThatNeedModuleRoles;
		}

		protected override IList<AccessRow> GetAccessRoles()
		{
			// for pages and microflows, we also show the entries in which no roles have been set, but which might be public
			return
				documents.Select(securedDocument => new AccessRow(publicIds, securedDocument)).Where(r => r.Document.AllowedRoleIds.Any() || r.IsPublic).OrderBy(r => !r.IsPublic).ThenBy(r => r.Document.Name).ToList();
		}

		/// <summary>
		/// Collect controls in this plugin
		/// </summary>
		/// <param name="tabPage"></param>
		public override void CollectControls(TabPageSpec tabPage, bool editable)
		{
			base.CollectControls(tabPage, editable);
			tabPage.AddGrid(GridPropName + "usages", GetUsagesGridItems, InitUsagesGrid, 120);
		}

		protected override void OnAccessGridSelectionChanged(List<AccessRow> rows)
		{
			base.OnAccessGridSelectionChanged(rows);
			// Null until InitUsagesGrid has run, so a selection change before the usages grid
			// exists is ignored.
			gridUsages?.Refresh();
		}

		private static readonly Eto.Drawing.Image openIcon = EtoIcons.OpenDocument;

		private void InitUsagesGrid(Controls.Grids.IEtoGridConfig<Usage> config)
		{
			config.FullRowSelect = true;
			config.MultiSelect = false;
			config.AddTextColumn("Document", 10, o => Description.TypeAndName(o.Document));
			config.AddTextColumn("Object", 10, o => Description.TypeAndName(o.FocusableOrigin));
			config.AddToolEditButton(GoToUsage, "Edit", null).Caption("Show usage").Image(openIcon);
			gridUsages = config.GetUnderlyingGrid();
		}

		private static void GoToUsage(Usage usage)
		{
			// Pop-up editors cannot take the focus target, so the user gets a message instead of
			// opening the document.
			if (DocumentUtil.HasModalEditor(usage.Document))
			{
				Dialogs.Info("Cannot show usages in pop-up editors.");
				return;
			}
			DocumentUtil.Edit(usage.Document, new FocusInfo(usage.FocusableOrigin, true));
		}

		private IEnumerable<Usage> GetUsagesGridItems()
		{
			if (SelectedAccessRow == null)
				return Enumerable.Empty<Usage>();
			var doc = SelectedAccessRow.Document;
			// Only public uses are listed, the same uses that make a row count as public.
			return usages.FindUsagesOf(null, doc.Identifier, false).Where(usage => usage.IsPublicUse);
		}
	}

	/// <summary>
	/// Access row used in access forms such as microflow access, page access or service security
	/// </summary>
	public class AccessRow
	{
		private readonly HashSet<IIdentifier> publicIds;
		private readonly ISecuredDocument document;

		public AccessRow(HashSet<IIdentifier> publicIds, ISecuredDocument document)
		{
			this.publicIds = publicIds;
			this.document = document;
		}

		/// <summary>
		/// The secured document behind this row.
		/// </summary>
		public ISecuredDocument Document
		{
			get { return document; }
		}

		/// <summary>
		/// The security identifiers that are allowed to access the document behind this row.
		/// </summary>
		public ReadOnlyList<ModuleRoleIdentifier> ModuleRoles
		{
			// A read-only view, so edits must go through GrantModuleRole, Remove or Rename to be
			// undo-aware.
			get { return AllowedRoleIds().ReadOnly(); }
		}

		/// <summary>
		/// Returns whether the document behind this row is public, which means it can be accessed regardless of the allowed
		/// access role list.
		/// </summary>
		public bool IsPublic
		{
			get { return publicIds.Contains(Document.Identifier); }
		}

		/// <summary>
		/// Returns whether the document behind this row has the given module role in its allowed access role list.
		/// </summary>
		/// <param name="moduleRole">The role to check.</param>
		/// <returns></returns>
		public bool HasModuleRole(ModuleRole moduleRole)
		{
			return AllowedRoleIds().Contains(moduleRole.Identifier);
		}

		/// <summary>
		/// Adds or removes the given module role to/from the allowed role list.
		/// </summary>
		/// <param name="moduleRole">The module role to grant or remove.</param>
		/// <param name="grant">Whether the role should be added to the allowed list (true) or removed from the list (false).</param>
		internal void GrantModuleRole(ModuleRole moduleRole, bool grant)
		{
			if (!grant)
			{
				// Both branches check membership first, so granting twice or removing an absent
				// role leaves the list unchanged.
				if (AllowedRoleIds().Contains(moduleRole.Identifier))
				{
					Remove(moduleRole);
				}
			}
			else
			{
				if (!AllowedRoleIds().Contains(moduleRole.Identifier)) {
					AllowedRoleIds().Add(moduleRole.Identifier);
				}
			}
		}

		internal void Remove(ModuleRole moduleRole)
		{
			AllowedRoleIds().Remove(moduleRole.Identifier);
		}

		internal void Rename(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
		{
			AllowedRoleIds().DestructiveSelect(id => id.Equals(oldId) ? newId : id);
		}

		private IList<ModuleRoleIdentifier> AllowedRoleIds()
		{
			// A new undo-aware wrapper over the document's own list on every call, so changes land
			// on the document and are recorded for undo.
			return new SimpleUndoAwareList<ModuleRoleIdentifier>(document, document.AllowedRoleIds);
		}

		public override string ToString()
		{
			return "AccessRow for " + Description.TypeAndName(document, true);
		}
	}
}
