using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Utility.Undo
{
    /// <summary>
    /// Extends UndoManager with a global transaction, so changes to multiple
    /// UndoManagers are treated as a single operation.
    /// </summary>
    public interface IGlobalTransactionManager
    {
        /// <summary>
        /// Adds an action to be performed when rolling back.
        /// </summary>
        void AddRollbackAction(Action rollbackAction);

        /// <summary>
        /// Starts a G/UMLUndoTransaction.
        /// </summary>
        void Begin(string description);

        /// <summary>
        /// Commits a G/UMLUndoTransaction.
        /// </summary>
        void Commit();

        /// <summary>
        /// Performs an action within a transaction.
        /// </summary>
        void Do(string description, Action action);

        /// <summary>
        /// Performs an action within a transaction, but only if the function invocation was successful.
        /// </summary>
        bool DoConditionally(string description, Func<bool> action);

        /// <summary>
        /// Indicates if an operation is currently running.
        /// </summary>
        bool InTransaction { get; }

        /// <summary>
        /// Register a change.
        /// </summary>
        void HandleChange(UndoManager manager);

        /// <summary>
        /// Undo the current operation and call all rollback actions registered with [AddRollbackAction].
        /// </summary>
        void Rollback();

        /// <summary>
        /// Raised after a transaction has been committed. Parameter is a collection of UndoManagers that was affected.
        /// </summary>
        event Action<HashSet<UndoManager>> AfterCommit;
    }
}
