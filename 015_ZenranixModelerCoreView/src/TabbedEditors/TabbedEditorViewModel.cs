/*
 * Tab view model wrapping an ITabbedEditor and its document. It turns undo-manager, project and
 * editor events into property-change notices: structure changes refresh Title, while
 * modified-state changes and the editor's TabsUpdateRequested refresh IsModified. OnClosed
 * detaches these three handlers and then closes the editor, which detaches its own.
 */
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.TabbedEditors
{
    internal class TabbedEditorViewModel : TabViewModel, ITabbedEditorViewModel
    {
        private readonly IProjectManager projectManager;
        private readonly bool isMergingDocument;

        public TabbedEditorViewModel(ITabbedEditor editor, IDocument document, IProjectManager projectManager, bool isMergingDocument)
        {
            Content = editor;
            Document = document;
            this.projectManager = projectManager;
            this.isMergingDocument = isMergingDocument;

            Document.UndoManager.IsModifiedChanged += OnIsModifiedChanged;
            projectManager.ProjectStructureChanged += OnProjectStructureChanged;
            editor.TabsUpdateRequested += OnTabsUpdateRequested;
        }

        public override string Title => Editor.Title;
        /// <summary>
        /// Read straight from the undo manager, without the pending-edit commit that
        /// TabbedEditor.IsModified performs.
        /// </summary>
        public bool IsModified => Document.UndoManager.IsModified;
        public IDocument Document { get; }
        public ITabbedEditor Editor => (ITabbedEditor) Content;
        public bool IsMergingDocument => isMergingDocument;

        public void OnClosed()
        {
            Document.UndoManager.IsModifiedChanged -= OnIsModifiedChanged;
            projectManager.ProjectStructureChanged -= OnProjectStructureChanged;
            Editor.TabsUpdateRequested -= OnTabsUpdateRequested;
            Editor.OnTabClosed();
        }

        public ISelectedObjectProvider GetSelectedObjectProvider()
        {
            return Editor.GetSelectedObjectProvider();
        }

        public void FocusElement(FocusInfo focusInfo)
        {
            Editor.FocusElement(focusInfo);
        }

        public void Discard()
        {
            Editor.Discard();
        }

        public void Save()
        {
            Editor.Save();
        }

        public void DeregisterFinishEditing()
        {
            Editor.DeregisterFinishEditing();
        }

        private void OnProjectStructureChanged()
        {
            // The editor's title is re-read whenever the project structure changes.
            OnPropertyChanged(nameof(Title));
        }

        private void OnIsModifiedChanged()
        {
            OnPropertyChanged(nameof(IsModified));
        }

        private void OnTabsUpdateRequested()
        {
            // TabbedEditor raises this after save, discard and each commit, so the tab's modified
            // marker is re-read then.
            OnPropertyChanged(nameof(IsModified));
        }
    }
}
