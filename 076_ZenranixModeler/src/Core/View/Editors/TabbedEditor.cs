/*
 * Base for document editors shown in tabs. It ties the document's undo manager, the selection,
 * project-structure changes and language changes to rebuilding the view. It also implements the
 * shared undo, redo, cut, copy, paste and delete actions, plus saving and discarding. A non-nested
 * editor subscribes to these events in its constructor and detaches again in OnTabClosed; a nested
 * editor does neither. Before each commit, changes to a non-editable document or one with
 * duplicate GUIDs are vetoed. After each commit the selection is purged, the document announces
 * its new contents and RebuildContents runs on the UI thread.
 */
using Eto.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Controls;
using Zenranix.Modeler.Controls.Tree;
using Zenranix.Modeler.Core.View.Clipboard;
using Zenranix.Modeler.Core.View.ModelServerApp;
using Zenranix.Modeler.Core.View.ToolWindows;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Properties;
using Zenranix.Modeler.Texts;
using Zenranix.Modeler.Undo;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Eto.Drawing;
using Zenranix.Modeler.Controls.Menus;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.External;
using Zenranix.Modeler.Texts.CheckResultExplanation;
using ToolBar = Zenranix.Modeler.Controls.ToolBar.ToolBar;

namespace Zenranix.Modeler.Core.View.Editors
{
    public abstract class TabbedEditor : ErrorContentControl, ITabbedEditor, IDockableWindowContent, IEditActionHandler
    {
        public event Action ToolsChanged;
        public event Action SelectedObjectChanged;
        public event Action EditCapabilitiesChanged;
        
        protected readonly IProjectManager projectManager;
        protected readonly IStorageUI storageUI;
        private readonly IToolWindowManager toolWindowManager;
        private readonly IClipboard clipboard;
        protected readonly IDialogs dialogs;
        /// <summary>
        /// When true, the editor neither enables the undo manager nor subscribes to or unsubscribes
        /// from the document, selection, project and settings events.
        /// </summary>
        private readonly bool nested;
        protected IModelerSettingsManager ModelerSettingsManager { get; }

        protected IDocument Document { get; }
        IDocumentBase ITabbedEditor.Document => Document;
        public Selection Selection { get; }
        /// <summary>
        /// Edit actions are suppressed whenever the editor is not in neutral mode.
        /// </summary>
        public virtual bool SuppressEditActions => !IsInNeutralMode;
        public virtual bool SuppressFindAction => false;

        /// <summary>
        /// Whether the editor counts as modified comes solely from the document's undo manager.
        /// </summary>
        public virtual bool IsModified => Document.UndoManager.IsModified;

        public bool IsProtected
        {
            get
            {
                var module = Document.GetModule();
                // A document without a module counts as unprotected.
                return module != null && module.Type == Projects.ModuleType.ProtectedModule;
            }
        }

        /// <summary>
        /// A named document shows its name plus the second-to-last entry of GetAllIdentifiers. For
        /// identifiers A, B, C the reversed order is C, B, A, so ElementAt(1) gives B. Fewer than
        /// two identifiers makes ElementAt throw. Other documents show their type description in
        /// title case.
        /// </summary>
        public virtual LocalizableString Title =>
            Document is INamedDocument namedDocument
                ? Localizations.NotI18n($"{namedDocument.Name} [{namedDocument.Identifier.GetAllIdentifiers().Reverse().ElementAt(1)}]")
                : LocalizableDescription.Type(Document, false).TitleCase();

        /// <summary>
        /// Null outside neutral mode, and also when Selection.GetSingle finds no single object.
        /// </summary>
        public object SelectedObject => IsInNeutralMode ? Selection.GetSingle() : null;
        public virtual bool IsInNeutralMode => true;
        public virtual bool IsDragging => false;
        protected ToolBar ToolBar { get; } = new ToolBar();

        protected TabbedEditor(IDocument document, IProjectManager projectManager, IStorageUI storageUI, IToolWindowManager toolWindowManager, 
            IClipboard clipboard, IDialogs dialogs, IModelerSettingsManager modelerSettingsManager, Selection selection = null, bool nested = false)
        {
            this.projectManager = projectManager;
            this.storageUI = storageUI;
            this.toolWindowManager = toolWindowManager;
            this.clipboard = clipboard;
            this.dialogs = dialogs;
            this.ModelerSettingsManager = modelerSettingsManager;

            Document = document;
            // When no selection is passed in, a new one is created over this document.
            Selection = selection ?? new Selection(document);
            this.nested = nested;
            if (!nested)
            {
                // Enabling undo and the handlers attached here are undone one for one in
                // OnTabClosed.
                Document.UndoManager.Enabled = true;
                Document.UndoManager.BeforeCommit += OnUndoManagerBeforeCommit;
                Document.UndoManager.AfterCommit += OnUndoManagerAfterCommit;
                Selection.Changed += OnSelectionChanged;

                projectManager.ProjectStructureChanged += OnProjectStructureChanged;
                modelerSettingsManager.Settings.CurrentLanguageCodeChanged += OnCurrentLanguageChanged;
            }

            this.Style = TabbedEditorStyling.TABBED_EDITOR_STYLE;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            // By default any drag over the editor is refused.
            e.Effects = DragEffects.None;
        }

        public abstract void RebuildContents();

        public virtual void OnTabVisibilityChanged(bool isVisible)
        {
        }

        public virtual IEnumerable<ToolboxTab> GetTools()
        {
            // Null, not an empty sequence, means this editor offers no toolbox tabs.
            return null;
        }

        public virtual bool CanEditProperties(object obj)
        {
            return true;
        }

        /// <summary>
        /// Detaches exactly what the constructor attached, disposes the toolbar, then runs the
        /// OnClosed hook for subclasses. Until this is called, the handlers stay subscribed to the
        /// document, project manager and settings.
        /// </summary>
        public void OnTabClosed()
        {
            if (!nested)
            {
                Document.UndoManager.Enabled = false;
                Document.UndoManager.BeforeCommit -= OnUndoManagerBeforeCommit;
                Document.UndoManager.AfterCommit -= OnUndoManagerAfterCommit;
                Selection.Changed -= OnSelectionChanged;

                projectManager.ProjectStructureChanged -= OnProjectStructureChanged;
                ModelerSettingsManager.Settings.CurrentLanguageCodeChanged -= OnCurrentLanguageChanged;
            }

            ToolBar.Dispose();

            OnClosed();
        }

        protected virtual void OnClosed()
        {
        }

        public virtual void FocusElement(FocusInfo focusInfo)
        {
        }

        public virtual void EditProperties(object obj)
        {
            toolWindowManager.ActivateToolWindow("Properties");
        }

        /// <summary>
        /// Does nothing when there are no changes. raiseEvents is passed on to Document.Save, and
        /// SaveChangesDialogProvider passes false for IDocument-backed editors in a batch save.
        /// </summary>
        public virtual void Save(IProgressInfo info = null, bool raiseEvents = true)
        {
            if (!IsModified)
            {
                return;
            }

            Document.Save(storageUI, info, raiseEvents);
        }

        public virtual void Discard(IProgressInfo info = null)
        {
            if (!IsModified)
            {
                return;
            }

            // The undo history is cleared first so IsModified drops. The storage layer then
            // discards the changes and RaiseContentsChanged lets the views refresh.
            Document.UndoManager.Clear();
            storageUI.DiscardChanges(Document);

            Document.RaiseContentsChanged();
        }

        public LocalizableString GetUndoDescription()
        {
            return Document.UndoManager.UndoDescription;
        }

        public LocalizableString GetRedoDescription()
        {
            return Document.UndoManager.RedoDescription;
        }

        public virtual bool CanActivateConnectorNodes()
        {
            return true;
        }

        public virtual void ActivateConnectorNode(object obj)
        {
            // The drop happens only when exactly one selected object is a drag-drop target that
            // accepts obj.
            if (Selection.GetSingle() is IDragDropTarget dragDropTarget && dragDropTarget.Accepts(obj).Successful)
            {
                dragDropTarget.Drop(obj);
            }
        }

        public virtual IConnectorData GetConnectorData()
        {
            // When the selection is not a single connector target, an empty-message failure is
            // used, which yields NoConnectorData.
            var result = (Selection.GetSingle() as IConnectorTarget)?.GetConnectorNodes() ?? Result.Failure<IReadOnlyList<INode>>("");

            return result.Failed
                ? new NoConnectorData(result.ErrorMessage)
                : new TreeConnectorData(result.Value);
        }

        protected virtual void PurgeSelection()
        {
            Selection.Purge();
        }

        protected virtual bool CanCopy()
        {
            return false;
        }

        /// <summary>
        /// The base Copy and Paste throw, so a subclass that lets CanCopy or CanPaste return true
        /// must also override the matching action.
        /// </summary>
        protected virtual void Copy(IClipboard clipboard)
        {
            throw new InvalidOperationException("override Copy if CanCopy can return true");
        }

        protected virtual bool CanPaste(IClipboard clipboard)
        {
            return false;
        }

        protected virtual void Paste(IClipboard clipboard)
        {
            throw new InvalidOperationException("override Paste if CanPaste can return true");
        }

        /// <summary>
        /// Delete needs a design-time editable document, a non-empty selection, and every selected
        /// object deletable right now.
        /// </summary>
        protected virtual bool CanDelete()
        {
            return Document.IsDesignTimeEditable &&
                   Selection.Objects.Any() &&
                   Selection.Objects.All(o => o is IDeletable deletable && deletable.CanBeDeleted());
        }

        protected virtual void Delete()
        {
            // Identifiables come from both view wrappers and plain identifiables, but only for the
            // confirmation prompt. The deletion loop casts each Selection.Objects entry to
            // IDeletable, which CanDelete has checked beforehand.
            var selectedIdentifiables = Selection.GetAll<IIdentifiableView>().Select(v => v.GetIdentifiable()).Concat(Selection.GetAll<IIdentifiable>());
            var deleter = new Deleter(Document);
            if (deleter.ConfirmDelete(selectedIdentifiables))
            {
                // All objects are deleted inside one undo action named "delete".
                UndoManager.Do(Document, "delete", () =>
                {
                    foreach (var selectedObject in Selection.Objects)
                    {
                        ((IDeletable)selectedObject).Delete();
                    }
                });
            }
        }

        protected void RaiseToolsChanged()
        {
            ToolsChanged?.Invoke();
        }

        protected void RaiseSelectedObjectChanged()
        {
            // Invoke runs the handlers on the UI thread, whichever thread raised the change.
            Application.Instance.Invoke(() => SelectedObjectChanged?.Invoke());
        }

        protected void RaiseEditCapabilitiesChanged()
        {
            Application.Instance.Invoke(() => EditCapabilitiesChanged?.Invoke());
        }

        [SuppressMessage("ReSharper", "StringLiteralTypo")]
        public virtual bool CanHandleEditAction(EditAction action)
        {
            // Outside neutral mode every action is unavailable. An unknown action throws rather
            // than returning false.
            if (!IsInNeutralMode) return false;

            switch (action)
            {
                case EditAction.Undo:
                    return Document.UndoManager.CanUndo;

                case EditAction.Redo:
                    return Document.UndoManager.CanRedo;

                // Cut needs both copy and delete to be possible.
                case EditAction.Cut:
                    return CanCopy() && CanDelete();

                case EditAction.Copy:
                    return CanCopy();

                case EditAction.Paste:
                    return CanPaste(clipboard);

                case EditAction.Delete:
                    return CanDelete();

                default:
                    throw new InvalidOperationException("Unknown EditAction");
            }
        }

        public virtual void HandleEditAction(EditAction action)
        {
            // HandleEditAction checks availability first. JustHandleEditAction checks only neutral
            // mode, so overrides must not assume availability was checked.
            if (CanHandleEditAction(action))
                JustHandleEditAction(action);
        }

        protected virtual void JustHandleEditAction(EditAction action)
        {
            if (!IsInNeutralMode) return;

            switch (action)
            {
                case EditAction.Undo:
                    Document.UndoManager.Undo();
                    break;

                case EditAction.Redo:
                    Document.UndoManager.Redo();
                    break;

                case EditAction.Cut:
                    // The copy and the deletion are wrapped in one undo action named "cut".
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

        private void OnUndoManagerAfterCommit(AfterCommitEventArgs args)
        {
            // The handler is detached while the selection is purged and the view rebuilt, so
            // intermediate selection changes do not fire SelectedObjectChanged. It is then
            // reattached and called once.
            Selection.Changed -= OnSelectionChanged;

            PurgeSelection();
            Document.RaiseContentsChanged(args.OnlyVisualChanges, args.Source);

            Application.Instance.Invoke(() => RebuildContents());

            Selection.Changed += OnSelectionChanged;
            OnSelectionChanged();
        }

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void OnUndoManagerBeforeCommit(BeforeCommitEventArgs e)
        {
            // Any commit on a non-editable document is cancelled after an info message.
            if (!Document.IsDesignTimeEditable)
            {
                dialogs.Info(Localizations.I18n("{0} is not editable.", Description.TypeAndName(Document, false, true)));
                e.Cancel = true;
                return;
            }

            // Visual-only changes skip the duplicate GUID check. On a duplicate, the commit is
            // cancelled and the exception is queued with AsyncInvoke, so it is thrown later on the
            // UI loop rather than inside this handler.
            if (!e.OnlyVisualChanges)
            {
                var duplicateGuidResult = StorageUtil.CheckForDuplicateGuids(Document);

                if (duplicateGuidResult.Failed)
                {
                    e.Cancel = true;
                    Application.Instance.AsyncInvoke(() => throw new InvalidOperationException(
                        $"Action '{e.ActionDescription.OriginalValue}': {duplicateGuidResult.ErrorMessage}"));
                }
            }
        }

        protected virtual void OnSelectionChanged()
        {
            RaiseSelectedObjectChanged();
        }

        [SuppressMessage("ReSharper", "UnusedMember.Local")]
        private void OnProjectStructureChanged()
        {
            Selection.Changed -= OnSelectionChanged;

            PurgeSelection();

            Application.Instance.Invoke(() => RebuildContents());

            Selection.Changed += OnSelectionChanged;
            OnSelectionChanged();
        }

        /// <summary>
        /// A language change is handled like a structure change: purge, rebuild and re-announce the
        /// selection.
        /// </summary>
        protected virtual void OnCurrentLanguageChanged(string code)
        {
            OnProjectStructureChanged();
        }
    }
}
