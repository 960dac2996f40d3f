using System;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Internationalization.Generated;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Callers skip this handler while SuppressEditActions is true, query CanHandleEditAction
    /// before HandleEditAction, and query again after EditCapabilitiesChanged, since undo, paste
    /// and the like change with the editor state. Selection changes come through the inherited
    /// ISelectedObjectProvider.
    /// </summary>
    public interface IEditActionHandler : ISelectedObjectProvider
    {
        /// <summary>
        /// Raised when the available edit capabilities (undo / redo / cut / paste / check etc) change.
        /// </summary>
        event Action EditCapabilitiesChanged;

        /// <summary>
        /// When true, ignores all actions passed to <see cref="HandleEditAction" />. This is useful if edit actions are performed from
        /// a place where the selection does not apply to this <see cref="ITabbedEditor" />.
        /// </summary>
        bool SuppressEditActions { get; }

        /// <summary>
        /// When true, any attempt at <see cref="HandleEditAction" /> with an action of
        /// <see cref="EditingPaneText.Find" /> will result in the search scope being restricted to the current project..
        /// </summary>
        bool SuppressFindAction { get; }

        /// <summary>
        /// Returns whether a given edit action, like Undo, Redo, Find, Check, Cut, Copy or Paste, can be handled.
        /// </summary>
        bool CanHandleEditAction(EditAction editAction);

        /// <summary>
        /// Executes an edit action, if supported. Ensure that CanHandleEditAction(op) is true before executing an edit action.
        /// </summary>
        void HandleEditAction(EditAction editAction);

        /// <summary>
        /// Gets the description of the change that would be undone.
        /// </summary>
        LocalizableString GetUndoDescription();

        /// <summary>
        /// Gets the description of the change that would be redone.
        /// </summary>
        LocalizableString GetRedoDescription();
    }
}
