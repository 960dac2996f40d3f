/*
 * Shows, on a tab page, a grid of secured documents with one checkbox column per module role;
 * checking a cell grants or revokes that role through the row's AccessRow. Rows are built once by
 * CreateAccessRoles, cached, and narrowed by FilterAccessRoles each time they are read. Role
 * delete, duplicate and rename calls, and the close handler, apply only to rows that pass the
 * current filter. AccessFormPartWithUsage adds a second grid listing where the selected document
 * is used. That grid is refreshed whenever the access grid selection changes, and it is filled
 * only when exactly one row is selected.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Grids;
using Zenranix.Modeler.Controls.Grids.Columns;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Security;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Eto.Drawing;
using Zenranix.Modeler.Utility.Proxies;

namespace Zenranix.Modeler.Core.View.Security
{
    /// <summary>
    /// Abstract base class which is used for dialogs which display all security aspects of a certain type in the model.
    /// </summary>
    public abstract class AccessFormPart : IModuleViewAccessFormTabPage
    {
        private readonly IDocumentViewManager documentViewManager;
        private readonly IIconManager iconManager;
        protected readonly ModuleSecurity document;
        protected readonly IEnumerable<ISecuredDocument> documents;
        private readonly string typeName;
        private readonly bool usedImplicitly;
        private readonly bool showUnusedDocumentsCheckbox;
        private IList<AccessRow> accessRoles;

        /// <summary>
        /// Built from the type name, the container's name and all module role names joined with
        /// commas. The container must be an IFolder or the cast throws.
        /// </summary>
        protected string GridPropName => typeName + " of " + ((IFolder)this.document.Container).Name + " " + EnumerableUtil.CommaSeparated(this.document.ModuleRoles.Select(r => r.Name));
        protected virtual string TypeNameLowerCaseFirst => typeName.LowerCaseFirst();
        protected virtual string TypeNameLowerCase => typeName.ToLowerInvariant();
        protected AccessRow SelectedAccessRow { get; private set; }
        protected bool ShowUnusedDocuments { get; private set; }

        /// <summary>
        /// The rows are created on first read and stored, so CreateAccessRoles runs at most once
        /// per instance. ToList takes a snapshot, so later changes to the documents sequence are
        /// not picked up.
        /// </summary>
        private IEnumerable<AccessRow> AccessRoles => accessRoles ?? (accessRoles = this.CreateAccessRoles().ToList());
        /// <summary>
        /// This is evaluated again on every read, so a change to ShowUnusedDocuments is seen by the
        /// next read of the grid or by the next role operation.
        /// </summary>
        private IEnumerable<AccessRow> AccessRolesToDisplay => FilterAccessRoles(AccessRoles);

        protected AccessFormPart(ModuleSecurity document, IEnumerable<ISecuredDocument> documents, string typeName, bool usedImplicitly,
            bool showUnusedDocumentsCheckbox, IDocumentViewManager documentViewManager, IIconManager iconManager)
        {
            this.documents = documents;
            this.document = document;
            this.typeName = typeName;
            this.usedImplicitly = usedImplicitly;
            this.showUnusedDocumentsCheckbox = showUnusedDocumentsCheckbox;
            this.documentViewManager = documentViewManager;
            this.iconManager = iconManager;
        }

        /// <summary>
        /// Each row gets its own new, empty identifier set. Subclasses instead pass a shared set of
        /// public identifiers.
        /// </summary>
        protected virtual IEnumerable<AccessRow> CreateAccessRoles() => documents.Select(securedDocument => new AccessRow(new HashSet<IIdentifier>(), securedDocument));

        protected virtual IEnumerable<AccessRow> FilterAccessRoles(IEnumerable<AccessRow> allAccessRoles) => allAccessRoles;

        public virtual void CollectControls(TabPageSpec tabPage, bool editable)
        {
            var label = $@"Note: Changes you make here modify the corresponding {TypeNameLowerCaseFirst}s.";
            // The extra note appears only when at least one displayed row would get the highlight
            // applied in InitAccessGrid: a non-public row that has a role, on a form that is not
            // used implicitly.
            if (!this.usedImplicitly && AccessRolesToDisplay.Any(r => !r.IsPublic && r.ModuleRoles.Any()))
            {
                label += $"{System.Environment.NewLine}Yellow cells indicate {TypeNameLowerCaseFirst}s that have roles assigned to them but are never used from the client API.";
            }

            tabPage.AddLabel(label, false);

            // The checkbox only toggles ShowUnusedDocuments. Whether rows are hidden depends on
            // the FilterAccessRoles override; the base version ignores the flag.
            if (showUnusedDocumentsCheckbox)
            {
                tabPage.AddCheckBox($"Show unused {TypeNameLowerCaseFirst}s")
                .Get(() => ShowUnusedDocuments)
                .Set(v => ShowUnusedDocuments = v);
            }

            // The item source is a lambda, so the grid reads AccessRolesToDisplay again whenever
            // it asks for items and picks up filter changes.
            tabPage.AddGrid(GridPropName, () => AccessRolesToDisplay, InitAccessGrid, 400)
                .Editable(editable)
                .Resizable();
        }

        protected virtual void InitAccessGrid(IEtoGridConfig<AccessRow> config)
        {
            config.MultiSelect = true;
            // The two frozen columns are the icon and name columns added below, so they stay
            // visible while the role columns scroll.
            config.FrozenColumnCount = 2;
            config.FullRowSelect = false;

            config.AddIconColumn("", 25, r => this.iconManager.GetIcon(r.Document), null)
                .FixedWidth()
                .BackColor(_ => ColorScheme.Controls.Grid.CellBackgroundAlternate);

            config.AddTextColumn(typeName, 200, r => r.Document.Name)
                .Expand(false)
                .BackColor(_ => ColorScheme.Controls.Grid.CellBackgroundAlternate);

            foreach (var moduleRole in document.ModuleRolesSorted)
            {
                var moduleRoleCopy = moduleRole; // Because this is executed later we need a copy!

                // On macOS the warning is shown as disabled text colour rather than a background
                // colour. Both branches use the same condition and differ only in how they colour
                // the cell.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    config.AddCheckBoxColumn(moduleRoleCopy.Name, 100, (AccessRow r) => r.HasModuleRole(moduleRoleCopy))
                          .Set((r, b) => r.GrantModuleRole(moduleRoleCopy, b))
                          .Expand(false)
                          .ForeColor(r => !this.usedImplicitly && !r.IsPublic && r.HasModuleRole(moduleRoleCopy)
                                ? ColorScheme.Controls.Common.TextDisabled
                                : ColorScheme.Text.Default);
                }
                else
                {
                    config.AddCheckBoxColumn(moduleRoleCopy.Name, 100, (AccessRow r) => r.HasModuleRole(moduleRoleCopy))
                          .Set((r, b) => r.GrantModuleRole(moduleRoleCopy, b))
                          .Expand(false)
                          .BackColor(r => !this.usedImplicitly && !r.IsPublic && r.HasModuleRole(moduleRoleCopy)
                                ? ColorScheme.ModuleSecurity.NotUsedCellBackground
                                : ColorScheme.Controls.Grid.CellBackgroundDefault);
                }
            }

            // Opens the row's secured document in its editor.
            config.AddToolEditButton(ar => this.documentViewManager.EditDocument(ar.Document))
                  .Caption(Localizations.I18n("Open {0}", TypeNameLowerCase));
            config.SelectionChanged += this.OnAccessGridSelectionChanged;
        }

        protected virtual void OnAccessGridSelectionChanged(List<AccessRow> rows)
        {
            // Zero or several selected rows give null, so any code that depends on the selection
            // acts only on a single row.
            SelectedAccessRow = rows.Count == 1 ? rows[0] : null;
        }

        /// <summary>
        /// Removes the role from every displayed row; rows hidden by the filter are not visited.
        /// </summary>
        public virtual void DeleteModuleRole(ModuleRole role)
        {
            foreach (var ar in this.AccessRolesToDisplay)
            {
                ar.Remove(role);
            }
        }

        /// <summary>
        /// Each displayed row that holds the original role's identifier is also granted the new
        /// role, copying the grants from one column to the other.
        /// </summary>
        public virtual void DuplicateModuleRole(ModuleRole original, ModuleRole newModuleRole)
        {
            foreach (var ar in AccessRolesToDisplay)
            {
                if (ar.ModuleRoles.Contains(original.Identifier))
                    ar.GrantModuleRole(newModuleRole, true);
            }
        }

        /// <summary>
        /// Does nothing here; subclasses can override it.
        /// </summary>
        public virtual void AddModuleRole(ModuleRole role)
        {
        }

        public void Shown()
        {
        }

        /// <summary>
        /// Changes the role identifier from oldId to newId in each displayed row.
        /// </summary>
        public virtual void RenameModuleRole(ModuleRoleIdentifier oldId, ModuleRoleIdentifier newId)
        {
            foreach (var ar in this.AccessRolesToDisplay)
            {
                ar.Rename(oldId, newId);
            }
        }

        /// <summary>
        /// Calls ClearInvalid on each displayed row when the form closes.
        /// </summary>
        public virtual void OnClose()
        {
            foreach (var ar in this.AccessRolesToDisplay)
            {
                ar.ClearInvalid();
            }
        }
    }

    /// <summary>
    /// Abstract base class which is used for dialogs which display all security aspects of a certain type in the model.
    /// </summary>
    public abstract class AccessFormPartWithUsage : AccessFormPart
    {
        private static readonly Eto.Drawing.Image openIcon = EtoIcons.OpenDocument;

        private Grid<IDocumentObject> gridUsages;
        /// <summary>
        /// Maps each public identifier to the objects that use it; its keys become publicIds, the
        /// set shared by all rows.
        /// </summary>
        private readonly IDictionary<IIdentifier, IEnumerable<IDocumentObject>> publicIdsUsages;
        private readonly HashSet<IIdentifier> publicIds;
        private readonly IDialogs dialogs;
        private readonly IDocumentViewManager documentViewManager;

        protected AccessFormPartWithUsage(ModuleSecurity document, IEnumerable<ISecuredDocument> documents, string typeName, bool usedImplicitly,
                                   IDictionary<IIdentifier, IEnumerable<IDocumentObject>> publicIdsUsages,
                                   IDialogs dialogs,
                                   IDocumentViewManager documentViewManager, IIconManager iconManager)
             : base(document, documents, typeName, usedImplicitly, true, documentViewManager, iconManager)
        {
            this.publicIdsUsages = publicIdsUsages;
            this.publicIds = publicIdsUsages.Keys.ToHashSet();

            this.dialogs = dialogs;
            this.documentViewManager = documentViewManager;
        }

        /// <summary>
        /// Public rows come first, because false sorts before true on !IsPublic, and each group is
        /// then sorted by name. For example, public "B" comes before non-public "A".
        /// </summary>
        protected override IEnumerable<AccessRow> CreateAccessRoles()
        {
            return this.documents
                .Select(securedDocument => new AccessRow(this.publicIds, securedDocument))
                .OrderBy(r => !r.IsPublic)
                .ThenBy(r => r.Document.Name);
        }

        /// <summary>
        /// With the checkbox cleared, a row is hidden only when its document has no allowed role
        /// ids and it is not public.
        /// </summary>
        protected override IEnumerable<AccessRow> FilterAccessRoles(IEnumerable<AccessRow> allAccessRoles)
        {
            return ShowUnusedDocuments
                       ? allAccessRoles
                       : allAccessRoles.Where(r => r.Document.AllowedRoleIds.Any() || r.IsPublic);
        }

        public override void CollectControls(TabPageSpec tabPage, bool editable)
        {
            base.CollectControls(tabPage, editable);
            // The usages grid is added after the base controls, so it sits below the access grid.
            // Its name is the base name with "usages" appended directly.
            tabPage.AddGrid(GridPropName + "usages", GetUsagesGridItems, InitUsagesGrid, 120);
        }

        protected override void OnAccessGridSelectionChanged(List<AccessRow> rows)
        {
            base.OnAccessGridSelectionChanged(rows);
            // gridUsages is null until InitUsagesGrid has run, which is why the null-conditional
            // call is used.
            this.gridUsages?.Refresh();
        }

        private void InitUsagesGrid(IEtoGridConfig<IDocumentObject> config)
        {
            config.FullRowSelect = true;
            config.MultiSelect = false;

            config.AddTextColumn("Document", 10, o => Description.TypeAndName(o.GetDocument()));
            config.AddTextColumn("Object", 10, o => Description.TypeAndName(o.GetSelectableElement()));

            config.AddToolEditButton(this.GoToUsage).Caption("Show usage").Image(openIcon);

            // The underlying grid is kept so OnAccessGridSelectionChanged can refresh it.
            this.gridUsages = config.GetUnderlyingGrid();
        }

        private void GoToUsage(IDocumentObject documentObject)
        {
            var document = documentObject.GetDocument();
            // A document already open in a modal editor cannot be navigated to, so the user gets a
            // message instead.
            if (!this.documentViewManager.HasModalEditor(document))
            {
                this.documentViewManager.EditDocument(document, new FocusInfo(documentObject.GetSelectableElement(), true, false));
            }
            else
            {
                this.dialogs.Info("Cannot show usages in pop-up editors.");
            }
        }

        /// <summary>
        /// Returns an empty list when no single row is selected or when the selected document's
        /// identifier has no usage entry; otherwise it returns that identifier's usages.
        /// </summary>
        private IEnumerable<IDocumentObject> GetUsagesGridItems()
        {
            if (this.SelectedAccessRow == null)
            {
                return Enumerable.Empty<IDocumentObject>();
            }
            ISecuredDocument securedDocument = this.SelectedAccessRow.Document;
            if (!publicIdsUsages.ContainsKey(securedDocument.Identifier))
            {
                return Enumerable.Empty<IDocumentObject>();
            }

            return this.publicIdsUsages[securedDocument.Identifier];
        }
    }
}
