using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Utility.Undo
{
    /// <summary>
    /// Holds a stack of nested global transactions. Only when the outermost one commits are its
    /// undo managers committed and AfterCommit raised.
    /// </summary>
    [Service]
    public class GlobalTransactionManager : IGlobalTransactionManager
    {
        /// <summary>
        /// Starting with an empty handler means the event can be raised without a null check.
        /// </summary>
        public event Action<HashSet<UndoManager>> AfterCommit = l => { };

        private readonly Stack<GlobalTransaction> transactions = new Stack<GlobalTransaction>();

        public bool InTransaction => transactions.Any();

        public void HandleChange(UndoManager manager)
        {
            if (InTransaction)
            {
                // Changes made outside any transaction are not tracked here.
                Current.HandleChange(manager);
            }
        }

        public void AddRollbackAction(Action rollbackAction)
        {
            if (rollbackAction == null)
                throw new ArgumentNullException(nameof(rollbackAction));
            if (InTransaction)
            {
                // With no open transaction, the rollback action is silently dropped.
                Current.AddRollbackAction(rollbackAction);
            }
        }

        /// <summary>
        /// Enumerating a Stack starts at the top, so this returns the innermost transaction, or
        /// null when the stack is empty.
        /// </summary>
        internal GlobalTransaction Current => transactions.FirstOrDefault();

        public void Begin(string description)
        {
            transactions.Push(new GlobalTransaction(description));
        }

        public void Rollback()
        {
            Validate.Precondition(InTransaction, "No global transaction to rollback");
            // The transaction is popped only after its rollback succeeds, so an exception thrown
            // here leaves it on the stack.
            Current.Rollback();
            transactions.Pop();
        }

        public void Commit()
        {
            Validate.Precondition(InTransaction, "No global transaction to commit");
            var committed = transactions.Pop();
            if (InTransaction)
            {
                // A nested commit passes its managers up to the enclosing transaction, so they are
                // only committed when the outermost transaction commits.
                Current.UndoManagersInTransaction.AddRange(committed.UndoManagersInTransaction);
            }
            else
            {
                foreach (var undoManager in committed.UndoManagersInTransaction)
                {
                    UndoManager.CommitTransaction(undoManager);
                }
            }
            // Managers that the transaction switched on are switched off again whenever it ends,
            // whether nested or outermost.
            foreach (var undoManager in committed.ImplicitlyEnabledUndoManagers)
            {
                undoManager.Enabled = false;
            }
            if (!InTransaction)
            {
                // The set contains only the managers that were merged directly into this
                // transaction.
                AfterCommit(committed.UndoManagersInTransaction.ToSet());
            }
        }

        public void Do(string description, Action action)
        {
            // A plain action always commits unless it throws, in which case it rolls back.
            DoConditionally(description, () => { action(); return true; });
        }

        public bool DoConditionally(string description, Func<bool> action)
        {
            bool success = false;
            Begin(description);

            try
            {
                success = action();
            }
            finally
            {
                // A false result or an exception both roll back. An exception still propagates
                // after the rollback has run.
                if (success)
                {
                    Commit();
                }
                else
                {
                    Rollback();
                }
            }
            return success;
        }

        internal class GlobalTransaction
        {
            private readonly string description;
            private readonly List<UndoManager> undoManagersInTransaction = new List<UndoManager>();
            private readonly HashSet<UndoManager> implicitlyEnabledUndoManagers = new HashSet<UndoManager>();
            private readonly List<Action> rollbackActions = new List<Action>();

            public GlobalTransaction(string description)
            {
                this.description = description;
            }

            public IList<UndoManager> UndoManagersInTransaction => undoManagersInTransaction;
            public HashSet<UndoManager> ImplicitlyEnabledUndoManagers => implicitlyEnabledUndoManagers;

            public string Description => description;

            internal void HandleChange(UndoManager undoManager)
            {
                // Each manager joins a transaction only once, and managers in the middle of a
                // just-do are skipped.
                if (undoManager.InJustDo || undoManagersInTransaction.Contains(undoManager))
                {
                    return;
                }
                if (!undoManager.Enabled)
                {
                    // A disabled manager is switched on so it records changes, and it is
                    // remembered so the transaction can switch it off again.
                    undoManager.Enabled = true;
                    implicitlyEnabledUndoManagers.Add(undoManager);
                }
                undoManagersInTransaction.Add(undoManager);
                UndoManager.BeginTransaction(undoManager, Description);
            }

            internal void AddRollbackAction(Action rollbackAction)
            {
                rollbackActions.Add(rollbackAction);
            }

            internal void Rollback()
            {
                // Undo transactions are rolled back first, then the managers are disabled, and the
                // registered actions run last in the order they were added.
                foreach (var undoManager in UndoManagersInTransaction)
                {
                    UndoManager.RollbackTransaction(undoManager);
                }
                foreach (var undoManager in ImplicitlyEnabledUndoManagers)
                {
                    undoManager.Enabled = false;
                }
                foreach (var action in rollbackActions)
                {
                    action();
                }
            }
        }
    }
}
