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
        bool Running { get; }

        /// <summary>
        /// A description explaining what changes has been applied in this transaction
        /// </summary>
        string Description { get; }

        void Commit();

        void Rollback();
        
        /// <summary>
        /// Called only from <code>IModelTransactionService</code>.
        /// </summary>
        void AddRollbackAction(Action undoAction);
        
        /// <summary>
        /// Like AddRollbackAction, these are protected internal, so only this assembly and
        /// implementing types can call them. They record units as removed or added for the
        /// transaction.
        /// </summary>
        void MarkUnitAsRemoved(IStorageUnit unit);

        void MarkUnitAsAdded(IStorageUnit unit);
    }
}
