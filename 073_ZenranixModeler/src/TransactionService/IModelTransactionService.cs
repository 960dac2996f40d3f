using System;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.TransactionService
{
    /// <summary>
    /// Zenranix Modeler uses transaction to track model element changes.
    /// This will help in committing the changes to Team Server.
    ///
    /// Use <code>IModelTransactionService.DoInTransaction</code> to wrap your logic within a transaction
    /// </summary>
    public interface IModelTransactionService
    {
        /// <summary>
        /// The returned transaction is IDisposable, so callers must dispose it, typically in a
        /// using block. DoInTransaction wraps this for you and supports nesting. The description
        /// should say what the changes are. The change-handler variant is documented as being
        /// called only from this method, so a change handler cannot be passed in from outside this
        /// assembly.
        /// </summary>
        IModelTransaction BeginTransaction(IProject project, string description);

        /// <summary>
        /// Called only from previous method. Cannot be IInternal.
        /// </summary>
        /// <param name="project">The project for this transaction.</param>
        /// <param name="description">A description for what kind of changes you are applying</param>
        /// <param name="changeHandler">Handle notifications/final actions from model transation</param>
        IModelTransaction BeginTransactionWithChangeHandler(IProject project, string description, ITransactionChangeHandler changeHandler);

        /// <summary>
        /// Wrap the supplied function within a transaction. Nested transactions are supported.
        /// </summary>
        /// <param name="project">The project for this transaction.</param>
        /// <param name="description">A description for what kind of changes you are applying</param>
        /// <param name="func">The function to be applied.</param>
        /// <typeparam name="T">The return type of the function. It will be returned to the caller.</typeparam>
        /// <returns>The result of the function (<code>func</code>)</returns>
        T DoInTransaction<T>(IProject project, string description, Func<T> func);

        /// <summary>
        /// Wrap the supplied action within a transaction. Nested transactions are supported.
        /// </summary>
        /// <param name="project">the project for this transaction</param>
        /// <param name="description">A description for what kind of changes you are applying</param>
        /// <param name="action">The action to be applied</param>
        void DoInTransaction(IProject project, string description, Action action);

        /// <summary>
        /// Checks that a transaction is running and returns it, for callers that must not change
        /// the model outside one. FinalizeTransaction is documented to throw
        /// TransactionFailedException when the change handler signals failure.
        /// discardTransactionOnFailure then decides whether the transaction is thrown away.
        /// </summary>
        IModelTransaction VerifyTransactionRunning();

        /// <summary>
        /// Completes the transaction and notifies the change handler.
        /// <exception cref="TransactionFailedException"> if the change handler signals failure </exception>
        /// </summary>
        /// <param name="modelTransaction">The transaction to complete</param>
        /// <param name="discardTransactionOnFailure">Whether the transaction should be discarded on failure</param>
        /// <param name="action">Action that needs to be executed by the transaction</param>
        void FinalizeTransaction(IModelTransaction modelTransaction, bool discardTransactionOnFailure, Action action);
    }
}
