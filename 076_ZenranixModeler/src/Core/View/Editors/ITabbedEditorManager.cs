using System;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core.View.MainWindow;

namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Owns the open editor tabs. There is at most one editor per document: EditDocument selects an
    /// existing one instead of opening a second. Closing goes through the TryClose methods, which
    /// may ask the user; UnsafeCloseEditor skips that step.
    /// </summary>
    public interface ITabbedEditorManager
    {
        /// <summary>
        /// Raised when the active editor is changed.
        /// </summary>
        event Action<ITabbedEditor, ITabbedEditor> ActiveEditorChanged;

        /// <summary>
        /// Raised when the active editor or one of its subpanes is changed.
        /// </summary>
        event Action<ISelectedObjectProvider> ActiveControlChanged;

        /// <summary>
        /// Carries no arguments, so handlers read the new selection from the active editor or
        /// control themselves.
        /// </summary>
        event Action SelectedObjectChanged;

        /// <summary>
        /// Null when no editor is active, for example after all tabs are closed.
        /// </summary>
        [CanBeNull]
        ITabbedEditor ActiveEditor { get; }

        /// <summary>
        /// Can be any ITabContent, not only an ITabbedEditor, so it may be non-null while
        /// ActiveEditor is null.
        /// </summary>
        [CanBeNull]
        ITabContent ActiveTab { get; }

        /// <summary>
        /// Determines whether there are currently editors open.
        /// </summary>
        /// <returns>True if there is at least one editor open.</returns>
        bool IsAnyEditorOpen();

        /// <summary>
        /// Gets the editor for the passed document, if not available, will return null.
        /// </summary>
        [CanBeNull]

        ITabbedEditor GetEditor([NotNull] IDocumentBase document);

        /// <summary>
        /// Gets all editor that are currently open.
        /// </summary>
        IEnumerable<ITabbedEditor> GetAllEditors();

        /// <summary>
        /// Gets all editors have modified document.
        /// </summary>
        IEnumerable<ITabbedEditor> GetAllModifiedEditors();

        /// <summary>
        /// Opens an editor for the specified document. If there is already an editor open for this document,
        /// it will be selected.
        /// </summary>
        ITabbedEditor EditDocument([NotNull] IDocumentBase document);

        /// <summary>
        /// Tab operations keyed by view model rather than by document.
        /// </summary>
        void OpenTab(ITabViewModel windowViewModel);

        void CloseTab(ITabViewModel windowViewModel);

        /// <summary>
        /// Activates the editor tab for the specified editor. The editor should be already opened in this editor.
        /// </summary>
        void ActivateEditor([NotNull] ITabbedEditor editor);

        /// <summary>
        /// This method tries to close the passed editor. When the document underneath the editor is modal, the user will
        /// be asked to save any changes. This method does nothing if the document is not open in the editor.
        /// </summary>
        /// <param name="tabContent">The editor to close</param>
        /// <returns>False if the user cancelled, true in any other case.</returns>
        bool TryCloseEditor(ITabContent tabContent);

        /// <summary>
        /// Tries to close the active editor. If there is no active editor nothing will happen and this method will return true.
        /// </summary>
        /// <returns>False if the user cancelled, true in any other case.</returns>
        bool TryCloseActiveEditor();

        /// <summary>
        /// Tries to close all editors.
        /// </summary>
        /// <returns>False if the user cancelled, true in any other case.</returns>
        bool TryCloseAllEditors();

        /// <summary>
        /// Closes the editor for the specified document.
        /// WARNING: Do not use this method unless you know what you are doing, it force closes the editor without asking the user
        /// whether he wants to save his changes, which could result in data loss.
        /// </summary>
        void UnsafeCloseEditor(ITabContent tabContent);

        /// <summary>
        /// Loads all editors of the project from a file and opens them accordingly. Clears all existing editors.
        /// </summary>
        void LoadOpenEditors([NotNull] IProject project);


        /// <summary>
        /// Saves all editors for the project to a file
        /// </summary>
        void SaveOpenEditors([NotNull] IProject project);
        /// <summary>
        /// Lets the tab host report an activation, since a C# event can only be raised from inside
        /// the implementing class.
        /// </summary>
        void RaiseActiveEditorChanged(ITabContent tabContent);
    }
}
