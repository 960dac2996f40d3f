/*
 * Runs model changes inside transactions and allows at most one transaction on the stack at a
 * time. BeginTransaction pushes a new ModelTransaction, and FinalizeTransaction runs a completion
 * action and then pops it. VerifyTransactionRunning lets model code demand a running transaction.
 * DoInTransaction wraps work in a begin, commit or rollback cycle, or just runs it inside a
 * transaction that is already running. Closing a project rolls back any running transaction and
 * empties the stack.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Common;

namespace Zenranix.Modeler.TransactionService {
	[Service]
	class ModelTransactionService : IModelTransactionService {
		private readonly ITransactionChangeHandler defaultChangeHandler;

		/// <summary>
		/// A begin is refused while any transaction is on the stack, so the stack never holds more
		/// than one entry.
		/// </summary>
		private readonly Stack<IModelTransaction> transactions = new Stack<IModelTransaction>();
		private readonly object transactionsLock = new object();

		public ModelTransactionService(IProjectManager projectManager, ITransactionChangeHandler defaultChangeHandler) {
			this.defaultChangeHandler = defaultChangeHandler;
			// Reset runs on every project close, so a transaction left open does not block work on
			// the next project.
			projectManager.ProjectClosed += (project, app) => Reset();
		}

		public IModelTransaction BeginTransaction(IProject project, string description) {
			return this.BeginTransactionWithChangeHandler(project, description, this.defaultChangeHandler);
		}

		public IModelTransaction BeginTransactionWithChangeHandler(IProject project, string description, ITransactionChangeHandler changeHandler) {
			lock (this.transactionsLock) {
				// Any entry on the stack blocks a new begin, even one that is no longer Running,
				// until FinalizeTransaction or Reset removes it.
				if (this.GetCurrentTransaction() != null) {
					throw new InvalidOperationException("Another transaction is running currently.");
				}

				var modelTransaction = new ModelTransaction(this, changeHandler, project, description);
				this.transactions.Push(modelTransaction);
				return modelTransaction;
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Postsharp generates validation code, and yet this warning persists. That's likely due to CA's lack of postsharp support. I'll suppress it.")]
		public T DoInTransaction<T>(IProject project, string description, Func<T> func) {
			// Nested in a running transaction, the function joins it: the outer one commits or rolls back.
			if (this.GetCurrentTransaction()?.Running == true) {
				return func();
			}
			// An exception from the work triggers Rollback and is rethrown, and the using block
			// disposes the transaction in either case.
			using (var modelTransaction = this.BeginTransaction(project, description)) {
				try {
					T result = func();
					modelTransaction.Commit();
					return result;
				} catch {
					modelTransaction.Rollback();
					throw;
				}
			}
		}

		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "Postsharp generates validation code, and yet this warning persists. That's likely due to CA's lack of postsharp support. I'll suppress it.")]
		public void DoInTransaction(IProject project, string description, Action action) {
			if (this.GetCurrentTransaction()?.Running == true) {
				action();
				return;
			}
			using (var modelTransaction = this.BeginTransaction(project, description)) {
				try {
					action();
					modelTransaction.Commit();
				} catch {
					modelTransaction.Rollback();
					throw;
				}
			}
		}

		/// <summary>
		/// Takes no lock itself. The begin, verify, finalize and reset paths call it while holding
		/// transactionsLock.
		/// </summary>
		private IModelTransaction GetCurrentTransaction() {
			IModelTransaction modelTransaction;
			return this.transactions.TryPeek(out modelTransaction) ? modelTransaction : null;
		}

		public IModelTransaction VerifyTransactionRunning() {
			lock (this.transactionsLock) {
				IModelTransaction currentTransaction = this.GetCurrentTransaction();
				if (currentTransaction != null && currentTransaction.Running) {
					return currentTransaction;
				}
				throw new InvalidOperationException("Please begin a transaction before trying to change the model.");
			}
		}

		public void FinalizeTransaction(IModelTransaction modelTransaction, bool discardTransactionOnFailure, Action action) {
			lock (this.transactionsLock) {
				// Only the transaction on top of the stack may be finalized, and only while it is
				// still running; a stale or finished one fails these preconditions.
				Validate.Precondition(this.GetCurrentTransaction() == modelTransaction, "This transaction is outdated. Please begin a new transaction.");
				Validate.Precondition(modelTransaction.Running, "Transaction is not active");

				try {
					action();
					this.transactions.Pop();
				} catch {
					// On failure the transaction stays on the stack unless the caller asked to
					// discard it, in which case it is popped before the exception is rethrown.
					if (discardTransactionOnFailure)
						this.transactions.Pop();

					throw;
				}
			}
		}

		internal void Reset() {
			lock (this.transactionsLock) {
				IModelTransaction currentTransaction = this.GetCurrentTransaction();

				if (currentTransaction != null && currentTransaction.Running) {
					// Errors from the rollback are swallowed so that the stack is still cleared.
					try {
						currentTransaction.Rollback();
					} catch {
						// ignore
					}
				}

				this.transactions.Clear();
			}
		}
	}
}
