/*
 * Base class for an editor tab that edits one document, tying the document's undo manager, a
 * selection and project events to the UI. The constructor subscribes to commit, selection,
 * project-structure and language events, and OnTabClosed detaches those same handlers, so the two
 * must stay paired. Commits pass BeforeCommit, which can cancel them, then AfterCommit, which
 * purges the selection, raises content and tab-update events and queues RebuildContents on the UI
 * thread. Edit actions go through HandleEditAction, which checks CanHandleEditAction before the
 * virtual copy, paste and delete hooks run. Controls registered for editing are committed on lost
 * focus and before IsModified is read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Eto.Forms;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Common.Editors;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Sharing.Import;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Undo;
using NoConnectorData = Zenranix.Modeler.Common.NoConnectorData;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
    public abstract class TabbedEditor : Panel, ITabbedEditor
    {
        /// <summary>
        /// Maps each registered editing control to the action that commits its pending value;
        /// filled by RegisterEditingControl and emptied by DeregisterFinishEditing.
        /// </summary>
        private readonly Dictionary<Control, Action> commitEditMap = new Dictionary<Control, Action>();

        private readonly IProjectManager projectManager;
        private readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;

        private readonly IModelerSettingsManager modelerSettingsManager;

        protected TabbedEditor(IDocument document,
            IProjectManager projectManager,
            IStorageUI storageUI,
            IToolWindowManager toolWindowManager,
            IClipboard clipboard,
            IModelerSettingsManager modelerSettingsManager)
        {
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.modelerSettingsManager = modelerSettingsManager;

            Document = document;

            Selection = new Selection(document);

            // Undo is enabled only while the tab is open; OnTabClosed disables it again.
            Document.UndoManager.Enabled = true;
            Document.UndoManager.BeforeCommit += OnUndoManagerBeforeCommit;
            Document.UndoManager.AfterCommit += OnUndoManagerAfterCommit;
            Selection.Changed += OnSelectionChanged;
            projectManager.ProjectStructureChanged += OnProjectStructureChanged;
            // Language changes are handled like structure changes: both purge the selection and
            // rebuild the contents.
            modelerSettingsManager.Settings.CurrentLanguageCodeChanged += OnCurrentLanguageChanged;
            Style = "TabbedEditorStyle";
        }

        public IDocument Document { get; }

        public virtual bool IsModified
        {
            get
            {
                // Pending values in registered controls are committed first, so an edit still
                // sitting in a control reaches the undo manager and counts as a modification
                // before the flag is read.
                CommitAllEdits();
                return Document.UndoManager.IsModified;
            }
        }

        public bool IsReadonly
        {
            get
            {
                IModule module = Document.GetModule();
                // A document without a module is never read-only; only a module whose IsEditable
                // is false makes it so.
                return module != null && !module.IsEditable;
            }
        }

        public Selection Selection { get; }

        public virtual string Title {
            get
            {
                var namedDocument = Document as INamedDocument;
                if (namedDocument != null)
                {
                    // Uses the second identifier from the end of the chain. For identifiers A, B,
                    // C the reversed order is C, B, A, so the title is "Name [B]"; a chain with
                    // fewer than two identifiers makes ElementAt throw.
                    return namedDocument.Name + " [" + namedDocument.Identifier.GetAllIdentifiers().Reverse().ElementAt(1) + "]";
                    
                }
                // Documents that are not INamedDocument get their title from the type description,
                // title-cased.
                return StringUtil.TitleCase(Description.Type(Document, false));
            }
        }

        public object SelectedObject
        {
            get
            {
                // Outside neutral mode no object is reported, even when the selection holds one.
                if (!IsInNeutralMode)
                {
                    return null;
                }

                return Selection.GetSingle();
            }
        }

        /// <summary>
        /// Default true; returning false refuses every edit action through CanHandleEditAction,
        /// sets SuppressEditActions and makes SelectedObject null.
        /// </summary>
        public virtual bool IsInNeutralMode => true;

        public event Action ToolsChanged;
        public event Action TabsUpdateRequested;
        public event Action SelectedObjectChanged;
        public event Action EditCapabilitiesChanged;
        public virtual bool SuppressEditActions => !IsInNeutralMode;
        public virtual bool SuppressFindAction => false;

        public abstract void RebuildContents();

        public virtual bool IsDragging => false;

        public virtual IEnumerable<ToolboxTab> GetTools()
        {
            return null;
        }

        public virtual bool CanEditProperties(object obj)
        {
            return true;
        }

        /// <summary>
        /// Not virtual and always null, so every editor built on this class reports no provider.
        /// </summary>
        public ISelectedObjectProvider GetSelectedObjectProvider()
        {
            return null;
        }

        /// <summary> Called by framework after the tab became the active tab. </summary>
        public virtual void Shown()
        {
        }

        public void OnTabClosed()
        {
            // Mirrors the constructor: each handler attached there is detached here, so a closed
            // tab no longer receives commit, selection, project or language events.
            Document.UndoManager.Enabled = false;
            Document.UndoManager.BeforeCommit -= OnUndoManagerBeforeCommit;
            Document.UndoManager.AfterCommit -= OnUndoManagerAfterCommit;
            Selection.Changed -= OnSelectionChanged;
            projectManager.ProjectStructureChanged -= OnProjectStructureChanged;
            modelerSettingsManager.Settings.CurrentLanguageCodeChanged -= OnCurrentLanguageChanged;
            // Subclass cleanup runs last, after all events are detached.
            OnClosed();
        }

        public virtual void OnSizeChanged()
        {
        }

        protected virtual void OnClosed()
        {
        }

        /// <summary>
        /// Focuses the given object on the editor.<br />
        /// This routine is called whenever a usage of the document is double-clicked.<br />
        /// Implement this method to locate the node and focus it.
        /// </summary>
        public virtual void FocusElement(FocusInfo focusInfo)
        {
        }

        /// <summary>
        /// Opens the propertyeditor to edit the propeties of the given object.<br />
        /// This routine is called whenever a node or mapping is double-clicked.<br />
        /// It activates the properties dock.
        /// <para />
        /// If an editor decides to handle the behaviour of such an event itself, then it should override this method.
        /// </summary>
        /// <param name="obj">The object to edit</param>
        public virtual void EditProperties(object obj)
        {
            toolWindowManager.ActivatePropertiesDock();
        }

        /// <summary>
        /// Stores the file if needed to disk
        /// </summary>
        public virtual void Save()
        {
            // Reading IsModified commits pending control edits first, so Save includes an edit
            // still in a control; an unmodified document is not written.
            if (!IsModified)
            {
                return;
            }
            Document.Save(storageUI);
            // Tab headers are asked to refresh so the modified marker can update after the save.
            RaiseTabsUpdateRequested();
        }

        public void Discard()
        {
            if (!IsModified)
            {
                return;
            }
            // Undo history is cleared before storage reverts the document, then listeners get a
            // content change flagged as not visual-only.
            Document.UndoManager.Clear();
            storageUI.DiscardChanges(Document);
            Document.RaiseContentsChanged(false);
            RaiseTabsUpdateRequested();
        }

        public string GetUndoDescription()
        {
            return Document.UndoManager.UndoDescription;
        }

        public string GetRedoDescription()
        {
            return Document.UndoManager.RedoDescription;
        }

        public virtual bool CanActivateConnectorNodes()
        {
            return true;
        }

        /// <summary>
        /// This returns the data displayed in the connector view.
        /// </summary>
        /// <returns>The connector data. If <code>null</code> is returned, the connector view will appear empty.</returns>
        public virtual IConnectorData GetConnectorData()
        {
            var highlighted = "";
            // The target may set highlighted through the ref argument; when it returns no nodes,
            // that text goes to NoConnectorData, and a selection that is not an IConnectorTarget
            // also ends there.
            var  highlightNodes = (Selection.GetSingle() as IConnectorTarget)?.GetConnectorNodes(ref highlighted);
            if (highlightNodes != null)
            {
                return new TreeConnectorData(highlightNodes);
            }
            return new NoConnectorData(highlighted);
        }

        protected virtual void PurgeSelection()
        {
            Selection.Purge();
        }

        protected virtual bool CanCopy()
        {
            return false;
        }

        protected virtual void Copy(IClipboard a)
        {
            // Copy and Paste are only reached when the matching Can method returns true, so these
            // defaults throw when a subclass enables one without overriding the other.
            throw new InvalidOperationException("override Copy if CanCopy can return true");
        }

        protected virtual bool CanPaste(IClipboard a)
        {
            return false;
        }

        protected virtual void Paste(IClipboard a)
        {
            throw new InvalidOperationException("override Paste if CanPaste can return true");
        }

        protected virtual bool CanDelete()
        {
            var module = Document.GetModule();
            var selects = Selection.Objects;
            // True only when the module is absent or editable, at least one object is selected,
            // and every selected object is IDeletable with CanBeDeleted true; one non-deletable
            // object in a selection of three makes it false.
            return (module == null || module.IsEditable) && selects.Any() && selects.All(o =>{
                var deletable = o as IDeletable;
                return deletable != null && deletable.CanBeDeleted();
            });
        }

        protected virtual void Delete()
        {
            // The confirmation list holds identifiables taken from selected views plus directly
            // selected identifiables; other selected objects are not listed but are still deleted
            // by the loop below.
            var deleted = Selection.GetAll<IIdentifiableView>().Select(v => v.GetIdentifiable())
                                           .Concat(Selection.GetAll<IIdentifiable>());
            if (new Deleter(Document).ConfirmDelete(deleted))
            {
                // All deletions run as one undo step named "delete"; the cast to IDeletable holds
                // because HandleEditAction checks CanDelete first.
                UndoManager.Do(Document, "delete", () =>{
                    foreach (var o in Selection.Objects)
                    {
                        ((IDeletable) o).Delete();
                    }
                });
            }
        }

        protected void RaiseTabsUpdateRequested()
        {
            TabsUpdateRequested?.Invoke();
        }

        protected void RaiseToolsChanged()
        {
            ToolsChanged?.Invoke();
        }

        // Added because repainting does not reliably occur when multiple OS events are raised and handled in quick succession,
        // such as the OnSelectionChanged event followed by a subsequent OS event which repaints the full GUI. When the
        // SelectedObjectChanged event is raised through the Event dispatch queue, then the repaint will always occur.
        protected void RaiseSelectedObjectChanged()
        {
            Eto.Forms.Application.Instance.Invoke(() =>
            {
                SelectedObjectChanged?.Invoke();
            });
        }

        public virtual bool CanHandleEditAction(EditAction action)
        {
            // Outside neutral mode every action is refused, undo and redo included.
            if (!IsInNeutralMode)
            {
                return false;
            }

            switch (action)
            {
                case EditAction.Undo:
                    return Document.UndoManager.CanUndo;
                case EditAction.Redo:
                    return Document.UndoManager.CanRedo;
                case EditAction.Cut:
                    // Cut is offered only when both copying and deleting are possible.
                    return CanCopy() && CanDelete();
                case EditAction.Copy:
                    return CanCopy();
                case EditAction.Paste:
                    return CanPaste(clipboard);
                case EditAction.Delete:
                    return CanDelete();
                default:
                    // A new EditAction value has to be handled here and in JustHandleEditAction;
                    // until then asking about it throws.
                    throw new InvalidOperationException("Unknown EditAction");
            }
        }

        public void HandleEditAction(EditAction action)
        {
            if (CanHandleEditAction(action))
            {
                JustHandleEditAction(action);
            }
        }

        protected virtual void JustHandleEditAction(EditAction action)
        {
            // Checked again because subclasses can call this directly, bypassing
            // CanHandleEditAction.
            if (!IsInNeutralMode)
            {
                return;
            }
            switch (action)
            {
                case EditAction.Undo:
                    Document.UndoManager.Undo();
                    break;
                case EditAction.Redo:
                    Document.UndoManager.Redo();
                    break;
                case EditAction.Cut:
                    // Copy and Delete are grouped under one "cut" undo step.
                    UndoManager.Do(Document, "cut", () =>
                    {
                        Copy(clipboard);
                        Delete();
                    });
                    break;
                case EditAction.Copy:
                    Copy(clipboard);
                    break;
                case EditAction.Paste:
                    Paste(clipboard);
                    break;
                case EditAction.Delete:
                    Delete();
                    break;
            }
        }

        private void OnUndoManagerAfterCommit(AfterCommitEventArgs e)
        {
            var onlyVisualChanges = e.OnlyVisualChanges;
            // The selection is purged before listeners hear about the change, then tab headers are
            // refreshed (the tab view model re-reads IsModified) and RebuildContents is queued on
            // the UI thread.
            PurgeSelection();
            Document.RaiseContentsChanged(onlyVisualChanges);
            RaiseTabsUpdateRequested();
            Eto.Forms.Application.Instance.Invoke(RebuildContents);
        }

        private void OnUndoManagerBeforeCommit(BeforeCommitEventArgs e)
        {
            var module = Document.GetModule();
            // When the module's editability check reports a problem, so that ShowErrorDialog
            // returns true, the commit is cancelled before the duplicate check runs.
            if (module != null && ModuleUtil.CheckEditable(module).ShowErrorDialog())
            {
                e.Cancel = true;
                return;
            }

            //Check for duplicate identifiers and if one is found, fail the action.
            //The commit will be canceled after which the action description is invoked
            var duplicateGuidResult = StorageUtil.CheckForDuplicateGuids(Document);
            if (duplicateGuidResult.Failed)
            {
                e.Cancel = true;
                Eto.Forms.Application.Instance.AsyncInvoke(() =>
                {
                    // We can not show a dialog as long as this method has not been completed.
                    // Therefore we show it next.
                    throw new InvalidOperationException(
                        "Action '" + e.ActionDescription + "': " + duplicateGuidResult.ErrorMessage);
                });
            }
        }

        protected virtual void OnSelectionChanged()
        {
            // Overrides that skip base stop SelectedObjectChanged from being raised.
            RaiseSelectedObjectChanged();
        }

        private void OnProjectStructureChanged()
        {
            // The selection is purged and then the contents are rebuilt on the UI thread; language
            // changes take this same path.
            PurgeSelection();
            Eto.Forms.Application.Instance.Invoke(RebuildContents);
        }

        private void OnCurrentLanguageChanged(string code)
        {
            OnProjectStructureChanged();
        }

        public void DeregisterFinishEditing()
        {
            // Detaches the lost-focus handler from every registered control and forgets their
            // commit actions, so later focus changes and IsModified reads commit nothing.
            foreach (Control widget in commitEditMap.Keys)
            {
                widget.LostFocus -= CommitEdit;
            }

            commitEditMap.Clear();
        }

        protected void RegisterEditingControl(Control control, Action commitEdit)
        {
            control.LostFocus += CommitEdit;
            // A control can be registered only once; Dictionary.Add throws on a second
            // registration of the same control.
            commitEditMap.Add(control, commitEdit);
        }

        private void CommitEdit(object sender, EventArgs eventArgs)
        {
            // Only controls in commitEditMap have this handler attached, so the lookup finds the
            // sender's action.
            var control = (Control) sender;
            var commitEdit = commitEditMap[control];
            commitEdit();
        }

        private void CommitAllEdits()
        {
            // Runs every registered commit action, in dictionary enumeration order, whether or not
            // the control has focus.
            foreach (Control control in commitEditMap.Keys)
            {
                var commitEdit = commitEditMap[control];
                commitEdit();
            }
        }
    }
}
