using System.ComponentModel;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Undo
{
    /// <summary>
    /// Raised by an UndoManager before a change is committed; a handler that sets Cancel rejects
    /// the change.
    /// </summary>
    public class BeforeCommitEventArgs : CancelEventArgs
    {
        public BeforeCommitEventArgs(LocalizableString actionDescription, bool onlyVisualChanges, ChangeSource source)
        {
            ActionDescription = actionDescription;
            OnlyVisualChanges = onlyVisualChanges;
            Source = source ?? ChangeSource.Unspecified;
        }

        public LocalizableString ActionDescription { get; }

        public bool OnlyVisualChanges { get; }

        public ChangeSource Source { get; }
    }
}
