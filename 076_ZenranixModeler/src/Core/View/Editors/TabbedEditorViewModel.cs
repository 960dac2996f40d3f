/*
 * Tab view model that wraps one editor and its document. It turns undo-manager modification
 * changes into IsModified notifications and project-structure changes into Title notifications. It
 * also passes tab selection changes on to the editor. OnClosed unsubscribes, calls the editor's
 * OnTabClosed, then clears Content and Document.
 */
using System.ComponentModel;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.MainWindow;
using Zenranix.Modeler.Internationalization;
using System;

namespace Zenranix.Modeler.Core.View.Editors
{
    internal class TabbedEditorViewModel : TabViewModel, ITabbedEditorViewModel
    {
        private readonly IProjectManager projectManager;
        private readonly bool isMergingDocument;

        public TabbedEditorViewModel(ITabbedEditor editor, IDocumentBase document, IProjectManager projectManager, bool isMergingDocument)
        {
            Content = editor;
            Document = document;
            this.projectManager = projectManager;
            this.isMergingDocument = isMergingDocument;
            // Both checks run after Content and Document are assigned, because Editor is read from
            // Content.
            if (Document == null)
            {
                throw new ArgumentNullException("Document");
            }
            if (Editor == null)
            {
                throw new ArgumentNullException("Document");
            }
            Document.UndoManager.IsModifiedChanged += OnIsModifiedChanged;
            projectManager.ProjectStructureChanged += OnProjectStructureChanged;
            // The editor's initial visibility is sent once here, since the PropertyChanged handler
            // only covers later changes.
            Editor.OnTabVisibilityChanged(IsSelected);
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// After OnClosed clears Content and Document, Title is empty and IsEditing and IsModified
        /// report false.
        /// </summary>
        public override LocalizableString Title => (Editor)?.Title ?? LocalizableString.Empty;
        public bool IsEditing => Document?.UndoManager.IsInTransaction ?? false;
        public bool IsModified => Document?.UndoManager.IsModified ?? false;
        public IDocumentBase Document { get; private set; }

        public ITabbedEditor Editor => (ITabbedEditor)Content;

        public bool IsMergingDocument => isMergingDocument;

        public override void OnClosed()
        {
            // Document is null if OnClosed has already run.
            if (Document != null)
            {
                Document.UndoManager.IsModifiedChanged -= OnIsModifiedChanged;
            }
            projectManager.ProjectStructureChanged -= OnProjectStructureChanged;
            PropertyChanged -= OnPropertyChanged;
            (Editor)?.OnTabClosed();
            Content = null;
            Document = null;
        }

        private void OnProjectStructureChanged()
        {
            // Notifies listeners to read Title from the editor again.
            OnPropertyChanged(nameof(Title));
        }

        private void OnIsModifiedChanged()
        {
            OnPropertyChanged(nameof(IsModified));
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(IsSelected))
            {
                Editor?.OnTabVisibilityChanged(IsSelected);
            }
        }
    }
}
