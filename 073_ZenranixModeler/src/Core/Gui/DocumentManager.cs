/*
 * Tracks the documents open in tabbed editors and saves, discards or closes them. The active
 * document is cached from the editor manager's ActiveEditorChanged event and passed on through
 * ActiveDocumentChanged, while modified state is queried from the editors on every call. Each save
 * path raises DocumentsSaved afterwards, and saving several editors runs inside a progress dialog.
 * After a project structure change, editors are closed if their document belongs neither to the
 * project nor to the system module and is not being merged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Core.Gui
{
	[Service]
	internal class DocumentManager : IDocumentManager
	{
		private readonly ITabbedEditorManager tabbedEditorManager;
		private readonly IDialogs dialogs;
		private readonly IMergingDocumentsManager mergingDocumentsManager;
		/// <summary>
		/// Written only by OnActiveTabbedEditorChanged, and null when no editor is active.
		/// </summary>
		private Modeler.Common.IDocument activeDocument;

		public event Action DocumentsSaved;
		public event Action<Modeler.Common.IDocument> ActiveDocumentChanged;

		public DocumentManager(
			ITabbedEditorManager tabbedEditorManager,
			IDialogs dialogs,
			IProjectManager projectManager,
			IMergingDocumentsManager mergingDocumentsManager)
		{
			this.tabbedEditorManager = tabbedEditorManager;
			this.dialogs = dialogs;
			this.mergingDocumentsManager = mergingDocumentsManager;

			tabbedEditorManager.ActiveEditorChanged += OnActiveTabbedEditorChanged;
			projectManager.ProjectStructureChanged += CloseInvalidDocuments;
		}

		private void OnActiveTabbedEditorChanged(ITabbedEditor editor)
		{
			// A null editor makes the active document null, and subscribers are notified with
			// null.
			activeDocument = editor?.Document;
			ActiveDocumentChanged?.Invoke(activeDocument);
		}

		public bool IsActiveDocumentModified()
		{
			return tabbedEditorManager.ActiveEditor?.IsModified ?? false;
		}

		public bool IsAnyDocumentModified()
		{
			return GetModifiedEditors().Any();
		}

		public Modeler.Common.IDocument GetActiveDocument()
		{
			return activeDocument;
		}

		public IEnumerable<Modeler.Common.IDocument> GetOpenDocuments()
		{
			return tabbedEditorManager.GetAllEditors().Select(e => e.Document);
		}

		public void SaveDocument(Modeler.Common.IDocument document)
		{
			// DocumentsSaved is raised even when the document has no open editor and nothing was
			// saved.
			tabbedEditorManager.GetEditor(document)?.Save();
			DocumentsSaved?.Invoke();
		}

		public void SaveActiveDocument()
		{
			tabbedEditorManager.ActiveEditor?.Save();
			DocumentsSaved?.Invoke();
		}

		public void SaveAllDocuments()
		{
			SaveDocuments(GetModifiedEditors());
		}

		public bool EnsureAllDocumentsSaved()
		{
			var modifiedEditors = GetModifiedEditors();
			// With nothing modified, no question is asked and the caller may proceed.
			if (!modifiedEditors.Any()) return true;

			var modifiedDocuments = modifiedEditors.Select(e => e.Document).ToList();
			var message = "The following documents contain unsaved changes. Do you want to save these changes and continue?" + Environment.NewLine + Environment.NewLine +
				EnumerableUtil.NewlineSeparated(modifiedDocuments.ConvertAll(d => Description.TypeAndName(d, false, true)));
			var result = dialogs.AskQuestion(message, new[] { "Save and continue", "Cancel" }, "Save and continue");
			// Any answer other than the save button leaves all changes unsaved and returns false.
			if (result != "Save and continue") return false;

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

		private void SaveDocuments(IList<ITabbedEditor> modifiedEditors)
		{
			// Runs with progress reporting on and cancellation off. With three modified editors,
			// progress is reported as 1 of 3, 2 of 3 and 3 of 3.
			ProgressUtil.Do(
				true,
				false,
				info =>
				{
					var progress = 0;
					var total = modifiedEditors.Count;

					foreach (var editor in modifiedEditors)
					{
						editor.Save();
						info.ReportProgress(++progress, total);
					}
				});
			DocumentsSaved?.Invoke();
		}

		/// <summary>
		/// Materialised as a list, so EnsureAllDocumentsSaved can test it with Any and then save
		/// the same editors.
		/// </summary>
		private IList<ITabbedEditor> GetModifiedEditors()
		{
			return tabbedEditorManager.GetAllEditors().Where(e => e.IsModified).ToList();
		}

		private void CloseInvalidDocuments()
		{
			// Collected into a list first so that closing editors does not change the sequence
			// being enumerated.
			var invalidEditors = tabbedEditorManager.GetAllEditors().Where(editor => !IsValidDocument(editor.Document)).ToList();
			foreach (var editor in invalidEditors)
			{
				// The document's undo history is cleared before its editor is closed.
				editor.Document.UndoManager.Clear();
				tabbedEditorManager.UnsafeCloseEditor(editor);
			}
		}

		/// <summary>
		/// A document is kept when any of the three checks holds, so one that is being merged stays
		/// open even if neither the project nor the system module contains it.
		/// </summary>
		private bool IsValidDocument(Modeler.Common.IDocument document)
		{
			var project = document.GetProject();
			if (project.ContainsUnit(document)) return true;
			if (project.GetSystemModule().ContainsUnit(document)) return true;
			if (mergingDocumentsManager.IsDocumentMerging(document.ID)) return true;

			return false;
		}
	}
}
