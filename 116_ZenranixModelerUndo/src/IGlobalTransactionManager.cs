/*
 * Contract for running work inside global transactions. Do and DoConditionally take a localizable
 * description, JustDo takes none and can return a value, and listeners hear about commits and
 * rollbacks through two events.
 */
using System;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Undo
{
    public interface IGlobalTransactionManager
    {
        event Action<AfterGlobalTransactionEventArgs> AfterCommit;
        event Action<AfterGlobalTransactionEventArgs> AfterRollback;
        void Do(LocalizableString description, Action action);
        bool DoConditionally(LocalizableString description, Func<bool> action);
        void JustDo(Action action);
        T JustDo<T>(Func<T> action);
        void HandleChange(UndoManager undoManager);
        /// <summary>
        /// Whether a global transaction is open.
        /// </summary>
        bool InTransaction { get; }
    }
}
