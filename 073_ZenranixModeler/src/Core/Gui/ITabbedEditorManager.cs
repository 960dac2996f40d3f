using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Common;
using NotNullAttribute = Zenranix.Common.NotNullAttribute;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Core.Gui
{
	/// <summary>
	/// This class manages all editors currently in use (excepting new ones, so usually the number of open editors is at least 
	/// one). There is only one instance in a modeler - use ModelerGui.GmxEditorManager. This is closely related to <see cref="IModelerGui"/>
	/// which is the main entry point.
	///
	/// Let's spell out the protocol on how to close an editor:
	///     - closing an editor is marked with [CloseEditor]: allows an editor to be closed. Checks that it can be discarded (ReadyForViewing),
	///         - you may use [Discarder] to query if it can be done and [UnsafeCloseEditor] to do it.
	///     [CloseTask]: Once discarded, we must call ControlLoader.Dispose then [Discarder]. Tearing down singleton memory
	/// </summary>
	public interface ITabbedEditorManager
	{
		/// <summary>
		/// Raised with the editor that is now active. Also raised when the modified state or the
		/// title of a tab changes, so handlers must not assume the active editor itself is new.
		/// </summary>
		event Action<ITabbedEditor> ActiveEditorChanged; // fired when IsModified, ActiveEditor or the calling tab title have changed	

		/// <summary>
		///     Fired when the active control changed.
		/// </summary>
		event Action SelectedObjectChanged;

		/// <summary>
		/// No open tabs
		/// </summary>
		bool IsAnyEditorOpen();

		/// <summary>
		///     Gets the active control.
		/// </summary>
		[CanBeNull]
		ITabbedEditor ActiveEditor { get; }

		/// <summary>
		/// Gets a specific editor, given a certain document. May return null.
		/// </summary>
		[CanBeNull]
		ITabbedEditor GetEditor([NotNull] IDocument document);

		/// <summary>
		/// Gets all open editors.
		/// </summary>
		IEnumerable<ITabbedEditor> GetAllEditors();

		/// <summary>
		/// Gets all modified editors.
		/// </summary>
		IEnumerable<ITabbedEditor> GetAllModifiedEditors();

		/// <summary>
		/// Activates the control belonging to a certain document (in case the editor did not exist, creates one; editors are created
		/// lazily). This method throws an exception if the editor could not be created or when the document does not have a registered
		/// editor (see <see cref="DocumentType.EditorFactoryName"/>)
		/// </summary>
		ITabbedEditor EditDocument([NotNull] IDocument document);

		/// <summary>
		///     Opens a pane tab.
		/// </summary>
		void OpenTab(IDockableWindowViewModel windowViewModel);

		/// <summary>
		/// Closes a pane tab that was opened with OpenTab.
		/// </summary>
		void CloseTab(IDockableWindowViewModel windowViewModel);

		/// <summary>
		///     Activates the specified editor.
		/// </summary>
		/// <param name="editor">The editor to activate.</param>
		void ActivateEditor([NotNull] ITabbedEditor editor);

		/// <summary>
		///     Tries to close an editor by prompting the user to save changes.
		/// </summary>
		bool TryCloseEditor(ITabbedEditor editor);

		/// <summary>
		///     Try to close the active editor, if it exists.
		/// </summary>
		bool TryCloseActiveEditor();

		/// <summary>
		///     Try to close all editors.
		/// </summary>
		bool TryCloseAllEditors();

		/// <summary>
		///     Closes an editor without prompting the user and without any patterns like 'ready for disposal', etc.
		/// </summary>
		void UnsafeCloseEditor(ITabbedEditor editor);

		/// <summary>
		///     Opens the editors marked as open in the suo file.
		/// </summary>
		void LoadOpenEditors([NotNull] IProject project);

		/// <summary>
		///     Saves the open editors to the suo file (workspace file).
		/// </summary>
		void SaveOpenEditors([NotNull] IProject project);

		/// <summary>
		/// Fires ActiveEditorChanged for the given editor, for code that changed a tab's state
		/// itself.
		/// </summary>
		void RaiseActiveEditorChanged(ITabbedEditor editor);
		/// <summary>
		/// The handler receives the selection provider of the newly active control each time the
		/// active control changes.
		/// </summary>
		void RegisterActiveControlChangedHandler(Action<ISelectedObjectProvider> activeControlChangedHandler);
	}
}
