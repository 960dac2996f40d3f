using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;
using Zenranix.Common.Util;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Undo;

namespace Zenranix.Modeler.Utility.Undo
{
    /// <summary>
    /// Holds a stack of nested global transactions. Only when the outermost one commits are its
    /// undo managers committed and AfterCommit raised. Every undo manager that changes while a
    /// global transaction is open joins it with an undo transaction of its own (116's UndoManager
    /// reports each change through HandleChange); while a global just-do runs, each manager that
    /// changes is put in just-do mode instead.
    /// </summary>
    [Service]
    public class GlobalTransactionManager : IGlobalTransactionManager
    {
        /// <summary>
        /// Starting with an empty handler means the event can be raised without a null check.
        /// </summary>
        public event Action<AfterGlobalTransactionEventArgs> AfterCommit = e => { };

        public event Action<AfterGlobalTransactionEventArgs> AfterRollback = e => { };

        private readonly Stack<GlobalTransaction> transactions = new Stack<GlobalTransaction>();

        private readonly Stack<GlobalJustDo> justDos = new Stack<GlobalJustDo>();

        public bool InTransaction => transactions.Any();

        public void HandleChange(UndoManager manager)
        {
            if (justDos.Count > 0)
            {
                // Inside a global just-do nothing is recorded, also within an open transaction.
                justDos.Peek().HandleChange(manager);
            }
            else if (InTransaction)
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

        public void Begin(LocalizableString description)
        {
            transactions.Push(new GlobalTransaction(description));
        }

        public void Rollback()
        {
            Validate.Precondition(InTransaction, "No global transaction to rollback");
            // The transaction is popped only after its rollback succeeds, so an exception thrown
            // here leaves it on the stack.
            Current.Rollback();
            var rolledBack = transactions.Pop();
            if (!InTransaction)
            {
                AfterRollback(new AfterGlobalTransactionEventArgs(rolledBack.UndoManagersInTransaction));
            }
        }

        public void Commit()
        {
            Validate.Precondition(InTransaction, "No global transaction to commit");
            var committed = transactions.Pop();
            if (InTransaction)
            {
                // A nested commit passes its managers up to the enclosing transaction, so they are
                // only committed when the outermost transaction commits.
                Current.TakeOver(committed);
            }
            else
            {
                committed.CommitUndoTransactions();
            }
            // Managers that the transaction switched on are switched off again when it ends; a
            // nested one has handed them to the enclosing transaction in TakeOver.
            foreach (var undoManager in committed.ImplicitlyEnabledUndoManagers)
            {
                undoManager.Enabled = false;
            }
            if (!InTransaction)
            {
                // The set contains only the managers that were merged directly into this
                // transaction.
                AfterCommit(new AfterGlobalTransactionEventArgs(committed.UndoManagersInTransaction));
            }
        }

        public void Do(LocalizableString description, Action action)
        {
            // A plain action always commits unless it throws, in which case it rolls back.
            DoConditionally(description, () => { action(); return true; });
        }

        public bool DoConditionally(LocalizableString description, Func<bool> action)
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

        public void JustDo(Action action)
        {
            JustDo(() => { action(); return true; });
        }

        /// <summary>
        /// Runs the action with every undo manager it changes in just-do mode: the changes are
        /// made but not recorded, and no transaction is needed for them.
        /// </summary>
        public T JustDo<T>(Func<T> action)
        {
            var justDo = new GlobalJustDo();
            justDos.Push(justDo);
            try
            {
                return action();
            }
            finally
            {
                justDos.Pop();
                justDo.End();
            }
        }

        internal class GlobalJustDo
        {
            private readonly List<(UndoManager Manager, JustDoTransaction JustDo)> justDos = new List<(UndoManager, JustDoTransaction)>();

            internal void HandleChange(UndoManager undoManager)
            {
                if (justDos.Any(j => j.Manager == undoManager))
                {
                    return;
                }
                justDos.Add((undoManager, undoManager.BeginJustDo(false)));
            }

            internal void End()
            {
                // Just-do scopes end in reverse order of beginning.
                for (var i = justDos.Count - 1; i >= 0; i--)
                {
                    justDos[i].JustDo.EndJustDo();
                }
            }
        }

        internal class GlobalTransaction
        {
            private readonly LocalizableString description;
            private readonly List<UndoManager> undoManagersInTransaction = new List<UndoManager>();
            private readonly Dictionary<UndoManager, IUndoTransaction> undoTransactions = new Dictionary<UndoManager, IUndoTransaction>();
            private readonly HashSet<UndoManager> implicitlyEnabledUndoManagers = new HashSet<UndoManager>();
            private readonly List<Action> rollbackActions = new List<Action>();

            public GlobalTransaction(LocalizableString description)
            {
                this.description = description;
            }

            public IList<UndoManager> UndoManagersInTransaction => undoManagersInTransaction;
            public HashSet<UndoManager> ImplicitlyEnabledUndoManagers => implicitlyEnabledUndoManagers;

            public LocalizableString Description => description;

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
                // The manager is listed before its transaction begins: BeginTransaction reports
                // the change here again, and that second report must find it joined.
                undoManagersInTransaction.Add(undoManager);
                undoTransactions[undoManager] = undoManager.BeginTransaction(Description, lockExclusively: false);
            }

            /// <summary>
            /// A committed nested transaction's undo transactions and the managers it switched on
            /// become this one's; a manager already in this one keeps its own transaction and the
            /// nested one is committed into its history.
            /// </summary>
            internal void TakeOver(GlobalTransaction nested)
            {
                foreach (var undoManager in nested.undoManagersInTransaction)
                {
                    if (undoManagersInTransaction.Contains(undoManager))
                    {
                        CommitOrRollBack(nested.undoTransactions[undoManager]);
                        continue;
                    }
                    undoManagersInTransaction.Add(undoManager);
                    undoTransactions[undoManager] = nested.undoTransactions[undoManager];
                }
                rollbackActions.AddRange(nested.rollbackActions);
                implicitlyEnabledUndoManagers.UnionWith(nested.implicitlyEnabledUndoManagers);
                nested.implicitlyEnabledUndoManagers.Clear();
            }

            internal void CommitUndoTransactions()
            {
                foreach (var undoManager in undoManagersInTransaction)
                {
                    CommitOrRollBack(undoTransactions[undoManager]);
                }
            }

            private static void CommitOrRollBack(IUndoTransaction transaction)
            {
                // A commit a BeforeCommit handler refuses leaves the transaction open: it is
                // rolled back.
                if (!transaction.Commit())
                {
                    transaction.Rollback();
                }
            }

            internal void AddRollbackAction(Action rollbackAction)
            {
                rollbackActions.Add(rollbackAction);
            }

            internal void Rollback()
            {
                // Undo transactions are rolled back first, then the managers are disabled, and the
                // registered actions run last in the order they were added.
                for (var i = undoManagersInTransaction.Count - 1; i >= 0; i--)
                {
                    undoTransactions[undoManagersInTransaction[i]].Rollback();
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
