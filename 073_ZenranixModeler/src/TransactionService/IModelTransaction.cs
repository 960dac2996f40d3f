using Zenranix.Modeler.Storage;
using System;

namespace Zenranix.Modeler.TransactionService
{
    /// <summary>
    /// Representing a transaction in Zenranix Modeler
    ///
    /// Use <code>IModelTransactionService.BeginTransaction()</code> to start transaction.
    /// DO NOT call any of the methods of the class below. They are used internally.
    /// </summary>
    public interface IModelTransaction : IDisposable
    {

        /// <summary>
        /// Whether this transaction is running or not
        /// </summary>
        protected internal bool Running { get; }

        /// <summary>
        /// A description explaining what changes has been applied in this transaction
        /// </summary>
        string Description { get; }

        void Commit();

        void Rollback();
        
        /// <summary>
        /// Called only from <code>IModelTransactionService</code>.
        /// </summary>
        protected internal void AddRollbackAction(Action undoAction);
        
        /// <summary>
        /// Like AddRollbackAction, these are protected internal, so only this assembly and
        /// implementing types can call them. They record units as removed or added for the
        /// transaction.
        /// </summary>
        protected internal void MarkUnitAsRemoved(IStorageUnit unit);

        protected internal void MarkUnitAsAdded(IStorageUnit unit);
    }
}
