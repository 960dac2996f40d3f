using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
	/// <summary>
	/// Keeps history and future stacks of committed groups and a stack of open transactions; nested
	/// commits merge into the outer one.
	/// </summary>
	public class UndoManager :  IUndoManagerProvider  
	{
		public event Action BeforeChange;
		public event Action<BeforeCommitEventArgs> BeforeCommit;
		public event Action<bool> AfterCommit;
		public event Action<bool> AfterUndoOrRedo;
		
		public event Action IsModifiedChanged;
		private bool _enabled;
		private Stack<UndoGroup> history;
		private Stack<UndoGroup> future;
		private bool inJustDo;
		private Stack<UndoGroup> transactions;
		private bool isModified;

		public UndoManager()
		{
			// Starting disabled also runs Clear, which creates the stacks; without it the stack
			// properties would hit null fields.
			Enabled = false;
		}


		public bool CanUndo { get { return history.Count > 0; } }

		public bool CanRedo { get { return future.Count > 0; } }

		public string UndoDescription { get { return history.Count > 0 ? history.Peek().Description : ""; } }

		public string RedoDescription { get { return future.Count > 0 ? future.Peek().Description : ""; } }

		public bool IsModified {
			get
			{
				return isModified;
			}
			private set
			{
				if (isModified != value)
				{
					isModified = value;
					if (IsModifiedChanged != null) IsModifiedChanged();
				}
			}
		}
		public bool Enabled
		{
			get { return _enabled; }
			set
			{
				_enabled = value;
				// Disabling discards all history, future and open transactions.
				if (!_enabled)
				{
					Clear();
				}
			}
		}

		/// <summary>
		/// Static switch for the whole process; when set, changes apply without any records.
		/// </summary>
		public static bool TotallyDisableUndo { get; set; }

		internal bool InJustDo { get { return inJustDo; } }

		public static bool PropDo(IUndoManagerProvider provider, string propertyName, [InstantHandle] Action action)
		{
			return Do(provider, "change property '" + propertyName + "'", action);
		}

		public static bool Do(IUndoManagerProvider provider, string actionDescription, [InstantHandle] Action action)
		{
			// With undo disabled the action runs directly and always reports success.
			if (TotallyDisableUndo)
			{
				action();
				return true;
			}
			return TransactionDo(provider, actionDescription, delegate
			{
				action();
				return true;
			});
		}

		/// <summary>
		/// Adds an action to the provided undomanager. Notice: always test with propdo first. If undo is not enabled, it throws an exception.
		/// </summary>
		public static void AddAction(IUndoManagerProvider provider, Action doCode, Action undoCode)
		{
			Validate.ArgumentNotNull(provider, "provider");
			Validate.ArgumentNotNull(doCode, "doCode");
			Validate.ArgumentNotNull(undoCode, "undoCode");
			UndoManager manager = provider.GetUndoManager();
			// A missing manager throws here, unlike Do and JustDo, which just run the action.
			if (manager == null)
			{
				throw new InvalidOperationException("No undo manager found.");
			}
			manager.AddAction(new UndoAction(doCode, undoCode, false));
		}

		/// <summary>
		/// Don't register action to undo administration.
		/// This is meant for code that modifies model that is relevant to undo, but which operation should not be registered as such.
		/// For instance, settings caret location in a view based on user input.
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="action"></param>
		public static void JustDo(IUndoManagerProvider provider, [InstantHandle] Action action)
		{
			JustDo(provider, delegate
			{
				action();
				return true;
			});
		}

		public static T JustDo<T>(IUndoManagerProvider provider, [InstantHandle] Func<T> action)
		{
			Validate.ArgumentNotNull(provider, "provider");
			Validate.ArgumentNotNull(action, "action");
			if (TotallyDisableUndo)
			{
				return action();
			}

			UndoManager manager = provider.GetUndoManager();
			// Without a manager the action still runs, just without suppressing records.
			return manager == null ? action() : manager.JustDo(action);
		}

		/// <summary>
		/// Opens a transaction. Start a transaction instead of #propdo() when you need to execute a sequence of actions (e.g. moving an item
		/// triggers both changes to parent and datasource)
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="transactionDescription"></param>
		public static void BeginTransaction(IUndoManagerProvider provider, string transactionDescription)
		{
			Validate.ArgumentNotNull(provider, "provider");
			Validate.ArgumentNotNull(transactionDescription, "transactionDescription");

			UndoManager manager = provider.GetUndoManager();
			if (manager == null) return;
			// BeforeChange fires even when undo is disabled or inside JustDo.
			if (manager.BeforeChange != null) manager.BeforeChange();
			// Transactions are not opened inside JustDo, so Commit and Rollback skip the same
			// cases.
			if (manager.Enabled && !manager.inJustDo)
			{
				manager.BeginTransaction(transactionDescription);
			}
		}

		/// <summary>
		/// Commits a transaction.
		/// </summary>
		/// <param name="provider"></param>
		/// <returns>true if commit is succesful; false otherwise</returns>
		public static bool CommitTransaction(IUndoManagerProvider provider)
		{
			Validate.ArgumentNotNull(provider, "provider");
			UndoManager manager = provider.GetUndoManager();
			var result = true;

			if (manager != null && manager.Enabled && !manager.inJustDo)
			{
				Validate.Precondition(manager.InTransaction(), "no transaction to commit");

				result = manager.CommitTransaction();
			}
			return result;
		}

		/// <summary>
		/// Rolls back a transaction
		/// </summary>
		/// <param name="provider"></param>
		public static void RollbackTransaction(IUndoManagerProvider provider)
		{
			Validate.ArgumentNotNull(provider, "provider");
			UndoManager manager = provider.GetUndoManager();
			
			if (manager != null && manager.Enabled && !manager.inJustDo)
			{
				Validate.Precondition(manager.InTransaction(), "no transaction to rollback");
				manager.RollbackTransaction();
			}
		}

		public static bool InTransaction(IUndoManagerProvider provider)
		{
			Validate.ArgumentNotNull(provider, "provider");
			// Throws if the provider has no manager.
			return provider.GetUndoManager().InTransaction();
		}

		public bool InTransaction()
		{
			return transactions.Any();
		}

		/// <summary>
		/// This exists to make your code more readable (the Begin/Commit/Rollback is done in one call)
		/// Notice: Take into account when using this method that you do not modify the model or transmit requests to the server, since those actions
		/// are still peformed when the action returns false.
		/// </summary>
		public static bool TransactionDo(IUndoManagerProvider provider, string actionDescription, [InstantHandle] Func<bool> action)
		{
			Validate.ArgumentNotNull(action, "action");
			BeginTransaction(provider, actionDescription);
			// Stays false if the action throws, so the finally block rolls back.
			var commitOrRollback = false;
			try
			{
				commitOrRollback = action();
			}
			finally
			{
				// A cancelled commit returns false and then rolls back the open transaction.
				if (commitOrRollback) commitOrRollback = CommitTransaction(provider);
				if (!commitOrRollback) RollbackTransaction(provider);
			}
			return commitOrRollback;
		}

		/// <summary>
		/// Clears the history and the future.
		/// </summary>
		public void Clear()
		{
			history = new Stack<UndoGroup>();
			future = new Stack<UndoGroup>();
			IsModified = false;
			inJustDo = false;
			transactions = new Stack<UndoGroup>();
		}

		public void MarkAsSaved()
		{
			IsModified = false;
			// Every stored group becomes modified, so undoing or redoing past the save point marks
			// the document dirty.
			foreach (var group in history.Concat(future))
				group.IsModified = true;
		}
		public void MarkAsDirty()
		{
			IsModified = true;
			foreach (var group in history.Concat(future))
				group.IsModified = true;
		}
		/// <summary>
		/// Undoes the action for the first time (i.e. taking it from the history to the future). If the history is empty this is a no-op.
		/// </summary>
		public void Undo()
		{
			if (history.Count == 0)
			{
				return;
			}

			var undogroup = history.Peek();
			// A cancelled undo leaves history untouched.
			if (!RaiseBeforeCommit(undogroup.Description)) return;
		    // Runs in JustDo so the undo code's own changes are not recorded.
		    this.JustDo(undogroup.Undo);
			history.Pop();
			// Restores the modified state from before the group and stores the current one for
			// redo.
			SwapIsModified(undogroup);
			future.Push(undogroup);
			AfterCommit?.Invoke(undogroup.OnlyVisualChanges);
		    AfterUndoOrRedo?.Invoke(undogroup.OnlyVisualChanges);
		}

		private void SwapIsModified(UndoGroup undoGroup)
		{
			bool isModified = undoGroup.IsModified;
			undoGroup.IsModified = IsModified;
			IsModified = isModified;
		}

		/// <summary>
		/// Redoes the action for the first time (i.e. taking it from the future to the history). If the future is empty this is a no-op.
		/// </summary>
		public void Redo()
		{
			if (future.Count == 0)
			{
				return;
			}

			var undogroup = future.Peek();
			if (!RaiseBeforeCommit(undogroup.Description)) return;
		    this.JustDo(undogroup.Redo);
			future.Pop();
			SwapIsModified(undogroup);
			history.Push(undogroup);
			AfterCommit?.Invoke(undogroup.OnlyVisualChanges);
            AfterUndoOrRedo?.Invoke(undogroup.OnlyVisualChanges);
        }

		/// <summary>
		/// Adds an action to the current transaction.
		/// Also triggers the before-change event.
		/// </summary>
		internal void AddAction(UndoAction undoAction)
		{
			BeforeChange?.Invoke();
			// Outside JustDo, an enabled manager must have an open transaction, or this throws.
			Validate.Precondition(!ShouldHaveExecutedWithinTransaction(), "No undo context.");
			// Inside JustDo the action is dropped, which keeps undo and redo from recording
			// themselves.
			if (!inJustDo && InTransaction())
			{
				transactions.Peek().Add(undoAction);
			}
		}
		private void BeginTransaction(string transactionDescription)
		{
			// The current modified flag is saved so undoing this group can restore it.
			transactions.Push(new UndoGroup(transactionDescription, isModified));
		}

		private bool CommitTransaction()
		{
			if (transactions.Count == 1)
			{
				// we only care to check before-commit if the transaction we're going to commit, 
				// is the very first transaction
				if (!RaiseBeforeCommit(transactions.Peek().Description)) return false;
			}

			var group = transactions.Pop();
			// A nested commit only merges into its parent; history changes at the outermost
			// commit.
			if (InTransaction())
			{
				transactions.Peek().AddGroup(group);
			}
			else
			{
				// Empty transactions leave history, future and the modified flag untouched.
				if (!group.IsEmpty)
				{
					// A new change discards everything that could have been redone.
					future.Clear();
					history.Push(group);
					IsModified = true;
					AfterCommit?.Invoke(group.OnlyVisualChanges);
				}
			}

			return true;
		}

		private void RollbackTransaction()
		{
			var transaction = transactions.Pop();    //pop and undo
			// Rollback undoes only this transaction's actions, without recording those undos.
			this.JustDo(transaction.Undo);
		}

		private bool ShouldHaveExecutedWithinTransaction()
		{
			return Enabled && !inJustDo && !InTransaction();
		}

		private void JustDo(Action action)
		{
			JustDo(delegate
			{
				action();
				return true;
			});
		}

		private T JustDo<T>(Func<T> action)
		{
			// The previous flag is restored so nested JustDo calls keep the outer state.
			var oldInJustDo = inJustDo;
			inJustDo = true;
			try
			{
				return action();
			}
			finally
			{
				inJustDo = oldInJustDo;
			}
		}

		private bool RaiseBeforeCommit(string actionDescription)
		{
			var arg = new BeforeCommitEventArgs(actionDescription);
			if (BeforeCommit != null) BeforeCommit(arg);
			return !arg.Cancel;
		}

		public UndoManager GetUndoManager()
		{
			return this;
		}
	}
}
