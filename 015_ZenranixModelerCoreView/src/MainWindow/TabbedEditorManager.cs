using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.MainWindow
{
	/// <summary>
	/// The editors open as tabs in the main window's dock control: opening, activating and closing
	/// them, the active editor and its selection, and the documents that were open in a project (kept
	/// by SaveOpenEditors and opened again by LoadOpenEditors, e.g. around an update).
	/// </summary>
	[Service]
	internal class TabbedEditorManager : ITabbedEditorManager
	{
		private readonly IDockControlViewModel dockControlViewModel;
		private readonly Dictionary<string, List<Guid>> openDocumentIdsByProjectFile = new Dictionary<string, List<Guid>>();
		private ISelectedObjectProvider activeControl;

		public event Action<ITabbedEditor> ActiveEditorChanged;
		public event Action SelectedObjectChanged;

		public TabbedEditorManager(IDockControlViewModel dockControlViewModel)
		{
			this.dockControlViewModel = dockControlViewModel;

			dockControlViewModel.ActiveTabbedEditorChanged += RaiseActiveEditorChanged;
			dockControlViewModel.ActiveControlChanged += OnActiveControlChanged;
		}

		public ITabbedEditor ActiveEditor { get; private set; }

		public bool IsAnyEditorOpen() => dockControlViewModel.IsAnyTabbedEditorOpen();

		public ITabbedEditor GetEditor(IDocument document) => dockControlViewModel.GetTabbedEditor(document);

		public IEnumerable<ITabbedEditor> GetAllEditors() => dockControlViewModel.GetTabbedEditors();

		public IEnumerable<ITabbedEditor> GetAllModifiedEditors() => GetAllEditors().Where(editor => editor.IsModified);

		/// <summary>
		/// Activates the document's editor, opening one first when the document has none.
		/// </summary>
		public ITabbedEditor EditDocument(IDocument document)
		{
			if (GetEditor(document) == null)
				dockControlViewModel.AddTabbedEditor(document);

			dockControlViewModel.ActivateTabbedEditor(document);
			return GetEditor(document);
		}

		public void OpenTab(IDockableWindowViewModel windowViewModel)
		{
			if (!dockControlViewModel.HasTab(windowViewModel))
				dockControlViewModel.AddTab(windowViewModel);

			dockControlViewModel.ActivateTab(windowViewModel);
		}

		public void CloseTab(IDockableWindowViewModel windowViewModel)
		{
			if (dockControlViewModel.HasTab(windowViewModel))
				dockControlViewModel.RemoveTab(windowViewModel);
		}

		public void ActivateEditor(ITabbedEditor editor) => dockControlViewModel.ActivateTabbedEditor(editor.Document);

		public bool TryCloseEditor(ITabbedEditor editor) => dockControlViewModel.TryCloseTabbedEditor(editor);

		public bool TryCloseActiveEditor() => ActiveEditor != null && TryCloseEditor(ActiveEditor);

		public bool TryCloseAllEditors() => dockControlViewModel.TryCloseAllTabbedEditors();

		public void UnsafeCloseEditor(ITabbedEditor editor) => dockControlViewModel.UnsafeCloseTabbedEditor(editor);

		/// <summary>
		/// Opens the documents that SaveOpenEditors noted for this project and that it still has.
		/// </summary>
		public void LoadOpenEditors(IProject project)
		{
			if (!openDocumentIdsByProjectFile.TryGetValue(project.FilePath, out var documentIds))
				return;

			var units = project.BuildUnitDictionary();
			foreach (var documentId in documentIds)
			{
				if (units.TryGetValue(documentId, out var unit) && unit is IDocument document)
					EditDocument(document);
			}
		}

		public void SaveOpenEditors(IProject project)
		{
			openDocumentIdsByProjectFile[project.FilePath] = GetAllEditors()
				.Where(editor => editor.Document != null)
				.Select(editor => editor.Document.ID)
				.ToList();
		}

		public void RaiseActiveEditorChanged(ITabbedEditor editor)
		{
			ActiveEditor = editor;
			ActiveEditorChanged?.Invoke(editor);
		}

		public void RegisterActiveControlChangedHandler(Action<ISelectedObjectProvider> activeControlChangedHandler)
		{
			dockControlViewModel.ActiveControlChanged += activeControlChangedHandler;
		}

		/// <summary>
		/// Follows the selection of the control that is active now.
		/// </summary>
		private void OnActiveControlChanged(ISelectedObjectProvider control)
		{
			if (activeControl != null)
				activeControl.SelectedObjectChanged -= RaiseSelectedObjectChanged;

			activeControl = control;

			if (activeControl != null)
				activeControl.SelectedObjectChanged += RaiseSelectedObjectChanged;

			RaiseSelectedObjectChanged();
		}

		private void RaiseSelectedObjectChanged()
		{
			SelectedObjectChanged?.Invoke();
		}
	}
}
