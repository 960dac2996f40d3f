namespace Zenranix.Modeler.Undo
{
    /// <summary>
    /// An undo transaction is ended either by Commit or by Rollback.
    /// </summary>
    public interface IUndoTransaction
    {
        /// <summary>
        /// Marks the transaction as done, adding it to the undo stack.
        /// </summary>
        /// <returns>True if the transaction contained changes that were committed, false otherwise.</returns>
        bool Commit();

        /// <summary>
        /// Undoes the transaction and all transactions and edits that occur within it.
        /// </summary>
        void Rollback();
    }
}
