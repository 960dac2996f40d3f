namespace Zenranix.Modeler.Core.View.Editors
{
    /// <summary>
    /// Provides behavior that happens when an editor is closed at a tab level.
    /// </summary>
    public interface IEditorTabClosingBehavior
    {
        /// <summary>
        /// Determines whether the closing behavior can execute. Note that in general, the type of editor that is passed
        /// is not likely to be known and therefore the implementation should not cast the object to the type used. An
        /// exception is thrown if it is known that this happened (e.g. InvalidCastException).
        /// </summary>
        bool CanExecute(ITabbedEditor editor);
        /// <summary>
        /// Executes the code-behind for closing the editor (e.g. a pop-up to save files or discard changes). May throw an
        /// error if the implementation can not handle the <see cref="ITabbedEditor"/> that is passed. If
        /// <see cref="CanExecute"/> is false, this method should not be called.
        /// </summary>
        bool Execute(ITabbedEditor editor);
    }
}
