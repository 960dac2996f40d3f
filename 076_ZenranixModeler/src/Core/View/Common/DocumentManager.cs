/*
 * Tracks the documents open in tabbed editors and coordinates saving, discarding and closing them.
 * The constructor hooks two events: project structure changes close editors whose documents are no
 * longer valid, and active editor changes update the cached active document and raise
 * ActiveDocumentChanged. Single-document saves go straight to one editor. Bulk saves run inside a
 * progress dialog and then tell the project manager which storage units were written. Every save
 * path ends by raising DocumentsSaved, and EnsureAllDocumentsSaved chooses between saving
 * silently, asking the user first, or stopping.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.Editors;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;
using MoreLinq.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.Core.View.Common
{
    [Service]
    internal class DocumentManager : IDocumentManager
    {
        /// <summary>
        /// Raised at the end of every save path, even when nothing was saved, for example when no
        /// editor holds the given document or no editor is modified.
        /// </summary>
        public event Action DocumentsSaved;
        public event Action<IDocumentBase> ActiveDocumentChanged;

        private readonly ITabbedEditorManager tabbedEditorManager;
        private readonly IDialogs dialogs;
        private readonly IProjectManager projectManager;
        private readonly IMergingDocumentsManager mergingDocumentsManager;
        private readonly IModelerSettingsManager modelerSettingsManager;
        private readonly IProgressDialog progressDialog;
        /// <summary>
        /// Set only by OnActiveTabbedEditorChanged, so it stays null until the first active-editor
        /// change; GetActiveDocument returns this cached value instead of asking the tabbed editor
        /// manager.
        /// </summary>
        private IDocumentBase activeDocument;

        public DocumentManager(
            ITabbedEditorManager tabbedEditorManager, 
            IDialogs dialogs,
            IProjectManager projectManager,
            IMergingDocumentsManager mergingDocumentsManager,
            IModelerSettingsManager modelerSettingsManager,
            IProgressDialog progressDialog
        )
        {
            this.tabbedEditorManager = tabbedEditorManager;
            this.dialogs = dialogs;
            this.projectManager = projectManager;
            this.mergingDocumentsManager = mergingDocumentsManager;
            this.modelerSettingsManager = modelerSettingsManager;
            this.progressDialog = progressDialog;

            // These subscriptions make the manager react to project changes and tab switches for
            // as long as the event sources keep them.
            this.projectManager.ProjectStructureChanged += CloseInvalidDocuments;
            tabbedEditorManager.ActiveEditorChanged += OnActiveTabbedEditorChanged;
        }

        private void OnActiveTabbedEditorChanged(ITabbedEditor newEditor)
        {
            // When no editor is active the cached document becomes null, and listeners receive
            // null.
            activeDocument = newEditor?.Document;
            ActiveDocumentChanged?.Invoke(activeDocument);
        }

        public bool IsActiveDocumentModified()
        {
            // Having no active editor counts as "not modified".
            return tabbedEditorManager.ActiveEditor?.IsModified ?? false;
        }

        public bool IsAnyDocumentModified()
        {
            return GetModifiedEditors().Any();
        }

        public IDocumentBase GetActiveDocument()
        {
            return activeDocument;
        }

        public IEnumerable<IDocumentBase> GetOpenDocuments()
        {
            // The sequence is lazy, so each enumeration reflects the editors open at that moment.
            return tabbedEditorManager.GetAllEditors().Select(e => e.Document);
        }

        public void SaveDocument(IDocumentBase document)
        {
            using (PerformanceLogger.Measure(115, "Saving a document"))
            {
                // The argument is cast to IDocument, so a non-null document of any other type
                // throws InvalidCastException; if no editor holds the document, nothing is saved.
                tabbedEditorManager.GetEditor((IDocument)document)?.Save();
                DocumentsSaved?.Invoke();
            }
        }

        public void SaveActiveDocument()
        {
            using (PerformanceLogger.Measure(116, "Saving the active document in the tabbed editor"))
            {
                tabbedEditorManager.ActiveEditor?.Save();
                DocumentsSaved?.Invoke();
            }
        }

        public void SaveAllDocuments()
        {
            using (PerformanceLogger.Measure(103))
            {
                SaveDocuments(GetModifiedEditors());
            }
        }

        public bool EnsureAllDocumentsSaved()
        {
            // This is materialized once, so the same set of editors is checked, listed in the
            // prompt and saved.
            var modifiedEditors = GetModifiedEditors();
            if (!modifiedEditors.Any())
            {
                return true;
            }

            // With auto-save enabled the question is skipped and every modified editor is saved.
            if (modelerSettingsManager.Settings.EnableAutoSave)
            {
                SaveDocuments(modifiedEditors);
                return true;
            }

            var documentNames = modifiedEditors.Select(e => e.Document).ToList();
            var message = Localizations.I18n(
                    "The following documents contain unsaved changes. Do you want to save these changes and continue?\r\n\r\n{0}",
                    documentNames.ConvertAll(d => Description.TypeAndName(d, false, true)).NewlineSeparated());

            // The pointer lets the dialog read and write the EnableAutoSave setting, so the user's
            // choice there persists for later calls.
            var result = dialogs.AskQuestion(message, LocalizableString.Empty,
                new List<LocalizableString>() { "Save and continue", "Cancel" }, "Save and continue",
                new PointerBase<bool>(() => modelerSettingsManager.Settings.EnableAutoSave,
                    e => modelerSettingsManager.Settings.EnableAutoSave = e));

            // Any answer other than "Save and continue", including Cancel, returns false and
            // leaves all changes unsaved.
            if ("Save and continue" != result)
            {
                return false;
            }

            SaveDocuments(modifiedEditors);
            return true;
        }

        public void DiscardUnsavedChanges()
        {
            foreach (var editor in GetModifiedEditors())
            {
                editor.Discard();
            }
        }

        /// <summary>
        /// Progress uses one more step than there are editors, and the final step is kept for the
        /// project notification; with 3 editors it reports 1/4, 2/4 and 3/4, then 4/4 only if a
        /// storage unit was saved, otherwise it stops at 3/4.
        /// </summary>
        private void SaveDocuments(IList<ITabbedEditor> modifiedEditors)
        {
            progressDialog.Do(true, false, info =>
            {
                int counter = 0;
                var count = modifiedEditors.Count + 1;
                var storageUnitsToSave = new List<IStorageUnit>();

                foreach (var e in modifiedEditors)
                {
                    var reportProgresByProject = true;
                    // Saved storage units are collected so that the project manager is notified
                    // once, in a batch, after all editors have saved.
                    if (e.Document is IStorageUnit su)
                    {
                        reportProgresByProject = false;
                        storageUnitsToSave.Add(su);
                    }
                    e.Save();
                    info.ReportProgress(++counter, count);
                }

                if (storageUnitsToSave.Any())
                {
                    projectManager.RaiseProjectFileChanged(storageUnitsToSave, info);
                    info.ReportProgress(count, count);
                }
            });

            // Raised after progressDialog.Do returns, outside the progress callback.
            DocumentsSaved?.Invoke();
        }

        private IList<ITabbedEditor> GetModifiedEditors()
        {
            // The snapshot lets callers count, iterate and save the editors even though saving
            // changes their modified state.
            var modifiedEditors = tabbedEditorManager.GetAllModifiedEditors().ToList();
            return modifiedEditors;
        }

        private void CloseInvalidDocuments()
        {
            // The list is built before any editor closes, so closing does not alter the sequence
            // being enumerated.
            var invalidEditors = tabbedEditorManager.GetAllEditors().Where(editor => !IsValidDocument(editor.Document)).ToList();
            foreach (var invalidEditor in invalidEditors)
            {
                invalidEditor.Document.UndoManager.Clear(); // To avoid undo/redo conflicts
                tabbedEditorManager.UnsafeCloseEditor(invalidEditor);
            }
        }

        /// <summary>
        /// A document counts as valid if it is not an IDocument, if its project or any of its
        /// modules contains it, or if it is being merged; CloseInvalidDocuments closes every editor
        /// for which this returns false.
        /// </summary>
        public bool IsValidDocument(IDocumentBase documentBase)
        {
            if (!(documentBase is IDocument document))
            {
                return true;
            }

            var project = document.GetProject();
            if (project.Contains(document)) 
            {
                return true;
            }

            var anyModuleHasDocument = project.GetModules().Any(m =>
            {
                return m.Contains(document);
            });
            if (anyModuleHasDocument) { 
                return true; 
            } // Module Documents don't show in GetAllDocuments()
            if (mergingDocumentsManager.IsDocumentMerging(document.ID)) 
            {
                return true;
            } // When merging, there could be a time in which the documents don't show in the explorer even if they are valid

            return false;
        }
    }
}
