/*
 * Holds an UndoManager and an optional exclusive lock. EndJustDo calls the manager's EndJustDo
 * while holding that lock, or a fresh one from manager.Lock() when none was given.
 */
using System;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Undo
{
    internal class JustDoTransaction
    {
        private UndoManager manager;
        private IDisposable exclusiveLock;

        public JustDoTransaction(UndoManager manager, IDisposable exclusiveLock)
        {
            this.manager = manager;
            this.exclusiveLock = exclusiveLock;
        }

        public void EndJustDo()
        {
            using (this.exclusiveLock ?? this.manager.Lock())
            {
                this.manager.EndJustDo(this);
            }
        }
    }
}
