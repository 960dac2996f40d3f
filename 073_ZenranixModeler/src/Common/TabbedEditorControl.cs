/*
 * Serves as the base control for an editor tab over one document, tying the document's undo
 * manager, a Selection and app-wide services to the tab. The constructor resolves services,
 * enables undo, and hooks commit, selection, project-structure and language events; OnTabClosed
 * removes the undo, project and language hooks and disables undo. A commit can be cancelled in
 * BeforeCommit, and after it the GUI thread purges the selection, raises content and tab updates
 * and calls RebuildContents, which subclasses must override. Edit actions pass through
 * CanHandleEditAction before JustHandleEditAction, with copy, paste and delete behaviour left to
 * overrides. Controls registered for editing commit on Leave, and all of them commit whenever
 * IsModified is read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Zenranix.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.EditActions;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DIContainer;
namespace Zenranix.Modeler.Common {
	public class TabbedEditorControl : UserControl, ITabbedEditor, IDockableWindowContent, Eto.Forms.IBindable, IEditActionHandler, ISelectedObjectProvider, ISelectionHandler {
		/// <summary>
		/// One commit action per registered control; Dictionary.Add makes a second registration of
		/// the same control throw.
		/// </summary>
		private readonly Dictionary<Control, Action> commitEditMap = new Dictionary<Control, Action>();
		private readonly IDocument document;
		private readonly Selection selection;
		private readonly IGuiThreadExecutor guiThreadExecutor;
		private readonly IProjectManager projectManager;
		private readonly IStorageUI storageUI;
		private readonly IModelerSettingsManager modelerSettingsManager;
		private readonly IClipboard clipboard;
		private readonly IToolWindowManager toolWindowManager;
		private System.ComponentModel.IContainer components = null;

		public event System.Action SelectedObjectChanged;
		public event System.Action EditCapabilitiesChanged;
		/// <summary>
		/// Edit actions are suppressed whenever the editor is not in neutral mode.
		/// </summary>
		public virtual bool SuppressEditActions => !IsInNeutralMode;
		public virtual bool SuppressFindAction => false;
		public event System.Action ToolsChanged;
		public event System.Action TabsUpdateRequested;
		
		protected TabbedEditorControl([NotNull] IDocument document) {
			// A null document throws ArgumentNullException before any service is resolved or event
			// hooked.
			this.document = document ?? throw new ArgumentNullException(nameof(document));
			this.selection = new Selection(document);
			this.guiThreadExecutor = ServiceLocator.Resolve<IGuiThreadExecutor>();
			this.projectManager = ServiceLocator.Resolve<IProjectManager>();
			this.storageUI = ServiceLocator.Resolve<IStorageUI>();
			this.modelerSettingsManager = ServiceLocator.Resolve<IModelerSettingsManager>();
			this.clipboard = ServiceLocator.Resolve<IClipboard>();
			this.toolWindowManager = ServiceLocator.Resolve<IToolWindowManager>();
			this.InitializeComponent();
			this.Document.UndoManager.Enabled = true;
			this.Document.UndoManager.BeforeCommit += this.UndoManager_BeforeCommit;
			this.Document.UndoManager.AfterCommit += this.UndoManager_AfterCommit;
			this.Selection.Changed += this.SelectionOnChanged;
			this.projectManager.ProjectStructureChanged += this.SafeHandleProjectStructureChanged;
			this.modelerSettingsManager.Settings.CurrentLanguageCodeChanged += OnCurrentLanguageChanged;
		}

		/// <summary>
		/// Default constructor, only used by the designer.
		/// </summary>
		[Obsolete("Designer-only constructor", true)]
		protected TabbedEditorControl() {
			this.InitializeComponent();
		}

		private void CommitEdit(object sender, EventArgs eventArgs) {
			// Only registered controls carry this Leave handler, so the lookup finds the sender's
			// action.
			this.commitEditMap[(Control)sender]();
		}

		private void CommitAllEdits() {
			// Runs every pending commit, in dictionary order.
			foreach (Control control in this.commitEditMap.Keys)
				this.commitEditMap[control]();
		}

		protected void RegisterEditingControl(Control control, Action commitEdit) {
			control.Leave += CommitEdit;
			this.commitEditMap.Add(control, commitEdit);
		}

		/// <summary>
		/// Unhooks Leave from every registered control before clearing, so no commit runs for a
		/// forgotten control.
		/// </summary>
		public void DeregisterFinishEditing() {
			foreach (Control control in this.commitEditMap.Keys) {
				control.Leave -= CommitEdit;
			}
			this.commitEditMap.Clear();
		}

		public void OnTabClosed() {
			// Drops the handlers on the long-lived project manager and settings so they stop
			// rebuilding a closed tab, then disables undo before the subclass hook runs.
			this.projectManager.ProjectStructureChanged -= this.SafeHandleProjectStructureChanged;
			this.modelerSettingsManager.Settings.CurrentLanguageCodeChanged -= OnCurrentLanguageChanged;
			this.Document.UndoManager.Enabled = false;
			this.Document.UndoManager.BeforeCommit -= this.UndoManager_BeforeCommit;
			this.Document.UndoManager.AfterCommit -= this.UndoManager_AfterCommit;
			this.EditorClosed();
		}

		public void OnSizeChanged() {
		}

		protected virtual void EditorClosed() {
		}

		private void UndoManager_BeforeCommit(BeforeCommitEventArgs e) {
			var module = this.Document.GetModule();
			// A null module means the root document, which skips the editability check; a module
			// whose CheckEditable fails cancels the commit without further notice.
			if (module != null && module.CheckEditable().Failed) {
				e.Cancel = true;
				return;
			}
			Result duplicateGuidResult = StorageUtil.CheckForDuplicateGuids(this.Document);
			if (duplicateGuidResult.Failed) {
				e.Cancel = true;
				//We never expect this to happen, so we give the user a crash report
				this.guiThreadExecutor.ExecuteAsync(() => {
					throw new InvalidOperationException($"Action '{e.ActionDescription}': {duplicateGuidResult.ErrorMessage}");
				});
			}
		}

		/// <summary>
		/// Syncs the undo manager AFTER commit (and change raised) event to the gui thread.
		/// </summary>
		private void UndoManager_AfterCommit(AfterCommitEventArgs e) {
			// The selection is purged first so objects removed by the commit are gone before
			// listeners react to the content change and the contents are rebuilt.
			this.guiThreadExecutor.Execute(() => {
				this.PurgeSelection();
				this.Document.RaiseContentsChanged(e.OnlyVisualChanges);
				this.RaiseTabsUpdateRequested();
				this.RebuildContents();
			});
		}

		public virtual bool CanActivateConnectorNodes() {
			return true;
		}

		public virtual IConnectorData GetConnectorData() {
	    var dataPurpose = "";
	    // The target may set dataPurpose through ref; when nothing single is selected, the object
	    // is not a connector target or it returns no nodes, NoConnectorData carries that purpose
	    // text instead of a node tree.
	    var nodes = (this.Selection.GetSingle() as IConnectorTarget)?.GetConnectorNodes(ref dataPurpose);
	    return nodes != null ? new TreeConnectorData(nodes) : new NoConnectorData(dataPurpose);
		}

		public virtual bool IsModified {
			get {
				// Reading this property has a side effect: it commits all pending control edits,
				// so values typed but not yet committed count as modifications.
				this.CommitAllEdits();
				return this.Document.UndoManager.IsModified;
			}
		}

		public bool IsReadonly {
			get {
				IModule module = Document.GetModule();
				// False for the root document, since it has no module.
				return module != null && !module.IsEditable; // root document returns null module
			}
		}

		public virtual string Title {
			get {
				if (this.Document is INamedDocument namedDocument)
					return $"{namedDocument.Name} [{namedDocument.Identifier.GetAllIdentifiers().Reverse().ElementAt(1)}]";
				return Zenranix.Modeler.Utility.StringUtil.TitleCase(Description.Type(this.Document, false));
			}
		}

		public virtual void Save() {
			// IsModified may be overridden to report more than undo state, so the document is only
			// saved when its undo manager is modified, while the tab update is still raised.
			if (!this.IsModified) {
				return;
			}
			if (this.Document.UndoManager.IsModified) {
				this.Document.Save(this.storageUI);
			}
			this.guiThreadExecutor.Execute(this.RaiseTabsUpdateRequested);
		}

		public void Discard() {
			if (!this.IsModified)
				return;
			// Clears undo history, discards stored changes and raises a full (not only visual)
			// contents change; IsModified has already committed pending edits.
			this.Document.UndoManager.Clear();
			storageUI.DiscardChanges(this.Document);
			this.Document.RaiseContentsChanged(false);
			this.guiThreadExecutor.Execute(this.RaiseTabsUpdateRequested);
		}

		public IDocument Document {
			get {
				return this.document;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Selection Selection {
			get {
				return this.selection;
			}
		}

		object ISelectedObjectProvider.SelectedObject {
			get {
				// Outside neutral mode no object is reported as selected.
				if (!IsInNeutralMode) {
					return null;
				}
				return this.selection.GetSingle();
			}
		}

		public virtual bool IsInNeutralMode {
			get {
				return true;
			}
		}

		private void SelectionOnChanged() {
			this.RaiseSelectedObjectChanged();
		}

		public virtual void EditProperties(object obj) {
			this.toolWindowManager.ActivatePropertiesDock();
		}

		protected virtual bool CanCopy() {
			return false;
		}

		protected virtual void Copy(IClipboard a, IModule originModule) {
			throw new InvalidOperationException("override Copy if CanCopy can return true");
		}

		protected virtual bool CanPaste(IClipboard a, IProject targetProject) {
			return false;
		}

		protected virtual void Paste(IClipboard a, IProject targetProject) {
			throw new InvalidOperationException("override Paste if CanPaste can return true");
		}

		protected virtual bool CanDelete() {
			//Existential quantification
			if ((this.Document.GetModule()?.IsEditable ?? true) && this.Selection.Objects.Any()) {
				//Universal quantification
				return this.Selection.Objects.All(o => o is IDeletable && ((IDeletable)o).CanBeDeleted());
			}
			return false;
		}

	  protected virtual void Delete() {
			// Views contribute the identifiable they stand for, and directly selected
			// identifiables are added, so the confirmation covers both kinds.
			IEnumerable<IIdentifiable> identifiableSelection = this.Selection.GetAll<IIdentifiableView>().Select(v => v.GetIdentifiable()).Concat(this.Selection.GetAll<IIdentifiable>());
			var deleter = new Deleter(this.Document, null, null).ConfirmDelete(identifiableSelection);
			if (deleter)
				UndoManager.Do(this.Document, "delete", () => {
					foreach (object o in this.Selection.Objects)
						((IDeletable)o).Delete();
				});
	  }

	  public virtual bool CanEditProperties(object obj) {
			return true;
		}

		protected virtual void PurgeSelection() {
			this.Selection.Purge();
		}

		/// <summary>
		/// Rebuild the GUI in reaction to changes in the project structure.
		/// Should be called (indirectly) when changes are made to documents within this editor and when a:
		/// * document is added or removed from the project
		/// * document name is changed
		/// * (module) document is added or removed from a project reference
		/// </summary>
		private void HandleProjectStructureChanged() {
			// Purging first keeps objects that no longer exist out of the selection during the
			// rebuild.
			this.PurgeSelection();
			this.RebuildContents();
		}

		public virtual IEnumerable<ToolboxTab> GetTools() {
			// The base editor offers no toolbox tabs and returns null.
			return null;
		}

		public event EventHandler<EventArgs> DataContextChanged;

		public object DataContext {
			get; set;
		}

		public Eto.Forms.BindingCollection Bindings {
			get;
		}

		/// <summary>
		/// The data context is a plain value here, never handed down to children, so it is never in
		/// the middle of changing.
		/// </summary>
		public bool IsDataContextChanging => false;

		public ISelectedObjectProvider GetSelectedObjectProvider() {
			throw new NotImplementedException("This method is only used in the cross-platform Zenranix Studio Pro.");
		}

		protected void RaiseToolsChanged() {
			this.ToolsChanged?.Invoke();
		}

		public virtual bool CanHandleEditAction(EditAction action) {
			// Outside neutral mode every action is refused; Cut needs both copy and delete, and an
			// unknown action throws.
			if (!IsInNeutralMode) {
				return false;
			}
			switch (action) {
				case EditAction.Undo:
					return this.Document.UndoManager.CanUndo;
				case EditAction.Redo:
					return this.Document.UndoManager.CanRedo;
				case EditAction.Cut:
					return this.CanCopy() && this.CanDelete();
				case EditAction.Copy:
					return this.CanCopy();
				case EditAction.Paste:
					return this.CanPaste(this.clipboard, document.GetProject());
				case EditAction.Delete:
					return this.CanDelete();
				default:
					throw new InvalidOperationException("Unknown EditAction");
			}
		}

		public void HandleEditAction(EditAction action) {
			// Actions are run only when CanHandleEditAction allows them.
			if (this.CanHandleEditAction(action)) {
				this.JustHandleEditAction(action);
			}
		}

		protected virtual void JustHandleEditAction(EditAction action) {
			if (!this.IsInNeutralMode) {
				return;
			}
			switch (action) {
				case EditAction.Undo:
					this.Document.UndoManager.Undo();
					break;
				case EditAction.Redo:
					this.Document.UndoManager.Redo();
					break;
				case EditAction.Cut:
					// Copy and delete run inside one undo step named cut.
					UndoManager.Do(this.Document, "cut", () => {
						this.Copy(this.clipboard, document.GetModule());
						this.Delete();
					});
					break;
				case EditAction.Copy:
					this.Copy(this.clipboard, document.GetModule());
					break;
				case EditAction.Paste:
					this.Paste(this.clipboard, document.GetProject());
					break;
				case EditAction.Delete:
					this.Delete();
					break;
				default:
					// Unknown actions are ignored here, unlike CanHandleEditAction, which throws.
					break;
			}
		}

		protected void RaiseSelectedObjectChanged() {
			this.SelectedObjectChanged?.Invoke();
		}

		protected void RaiseTabsUpdateRequested() {
			this.TabsUpdateRequested?.Invoke();
		}

		public string GetUndoDescription() {
			return this.Document.UndoManager.UndoDescription;
		}

		public string GetRedoDescription() {
			return this.Document.UndoManager.RedoDescription;
		}

		public virtual void Shown() {
		}

		public virtual void RebuildContents() {
			// The after-commit and project-structure handlers both call this, so any subclass in
			// use needs an override.
			throw new ApplicationException("Please override the RebuildContents method in the " + this.GetType().Name + ".");
		}

		private void OnCurrentLanguageChanged(string code) {
			// A language change is handled the same way as a project-structure change.
			this.SafeHandleProjectStructureChanged();
		}

		/// <summary>
		/// Check IsDisposed before calling HandleProjectStructureChanged
		/// </summary>
		private void SafeHandleProjectStructureChanged() {
			// The project manager and settings events can still reach this control after it is
			// disposed while the handlers stay subscribed; the check keeps the rebuild from
			// running then.
			if (!this.IsDisposed) {
				this.HandleProjectStructureChanged();
			}
		}

		public virtual void Focus() {
			// The bool from Control.Focus is dropped, so callers cannot tell whether focus was
			// taken.
			base.Focus();
		}

		public virtual void FocusElement(FocusInfo focusInfo) {
			// no-op
		}

		public virtual void OnTabVisibilityChanged(bool isVisible) {
			//no-op
		}

		public virtual bool IsDragging {
			get { return false; }
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null))
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.SuspendLayout();
			//
			// TabbedEditorControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "TabbedEditorControl";
			this.Size = new System.Drawing.Size(200, 231);
			this.ResumeLayout(false);
		}
		#endregion

		bool IDockableWindowContent.Visible {
			get { return this.Visible; }
		}
	}
}
