using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Undo
{
    /// <summary>
    /// Where a committed change came from: Unspecified unless the committer names a source; undo
    /// and redo name UndoRedo.
    /// </summary>
    public sealed class ChangeSource
    {
        public static ChangeSource Unspecified { get; } = new ChangeSource(nameof(Unspecified));

        public static ChangeSource UndoRedo { get; } = new ChangeSource(nameof(UndoRedo));

        /// <summary>A change made by a web editor, named with the editor context that sent it.</summary>
        public static ChangeSource WebModel(Guid contextId) => new ChangeSource(nameof(WebModel) + " " + contextId);

        public ChangeSource(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public string Name { get; }

        public override string ToString() => Name;
    }

    /// <summary>
    /// Raised by an UndoManager after a transaction, undo or redo has been committed.
    /// </summary>
    public sealed class AfterCommitEventArgs : EventArgs
    {
        public AfterCommitEventArgs(bool onlyVisualChanges, ChangeSource source)
        {
            OnlyVisualChanges = onlyVisualChanges;
            Source = source ?? ChangeSource.Unspecified;
        }

        public bool OnlyVisualChanges { get; }

        public ChangeSource Source { get; }
    }

    /// <summary>
    /// Raised after a global transaction has been committed or rolled back, with the undo managers
    /// that took part in it.
    /// </summary>
    public sealed class AfterGlobalTransactionEventArgs : EventArgs
    {
        public AfterGlobalTransactionEventArgs(IEnumerable<UndoManager> affectedUndoManagers)
        {
            AffectedUndoManagers = new HashSet<UndoManager>(affectedUndoManagers ?? throw new ArgumentNullException(nameof(affectedUndoManagers)));
        }

        public ISet<UndoManager> AffectedUndoManagers { get; }
    }
}
