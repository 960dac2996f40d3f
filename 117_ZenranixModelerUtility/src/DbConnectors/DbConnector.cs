/*
 * Wraps one ADO.NET connection and opens it only for the span of a TransactionDo or
 * WithoutTransactionDo call, closing it afterwards. While a transaction is active, nested
 * TransactionDo calls run inside it, and every command created here is attached to it.
 * CreateCommand and the Execute methods never open the connection themselves, so they belong
 * inside one of those two scopes. After Dispose the connection field is null, and opening throws
 * ObjectDisposedException.
 */
using System;
using System.Data;
using System.Data.Common;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility.DbConnectors
{
    internal class DbConnector : IDbConnector
    {
        private DbConnection? connection;
        private DbTransaction? transaction;

        public DbConnector(DbConnection connection)
        {
            this.connection = connection;
        }

        // `action` *cannot* close connection, or autocommit the transaction.
        internal TResult TransactionDo<TResult>([InstantHandle] Func<TResult> action)
        {
            // A running transaction means an outer TransactionDo owns opening, committing and
            // closing, so the action just joins it.
            if (transaction != null)
                return action();

            // Opening sits outside the try, so a failed open skips the rollback and close in the
            // finally block.
            TryOpenConnection();
            try
            {
                // DbException
                transaction = connection!.BeginTransaction();

                // Invoke the client action
                var actionResult = action();

                // The commit sets transaction back to null, so the rollback in the finally block
                // runs only when the action or the commit threw.
                CommitTransaction();

                return actionResult;
            }
            finally
            {
                // DbException, NullReferenceException
                if (transaction != null)
                    RollbackTransaction();

                try
                {
                    // Close errors are swallowed so they can't replace the action's result or an
                    // exception already in flight.
                    connection.Close();
                }
                catch (DbException)
                {
                }
            }
        }

        // `action` *cannot* close connection.
        internal TResult WithoutTransactionDo<TResult>([InstantHandle] Func<TResult> action)
        {
            TryOpenConnection();
            try
            {
                var actionResult = action();
                return actionResult;
            }
            finally
            {
                try
                {
                    connection.Close();
                }
                catch (DbException)
                {
                }
            }
        }

        private void TryOpenConnection()
        {
            if (connection == null)
                throw new ObjectDisposedException("This SQLiteConnector instance has already been disposed.");

            try
            {
                connection.Open();
            }
            catch (DbException e)
            {
                // Only the message is kept; the provider's exception is not attached as the inner
                // exception.
                throw new OpenConnectionException(e.Message); // Fake circularity, just wrapping.
            }
        }

        private void CommitTransaction()
        {
            // Commit failures propagate, leaving transaction set so the caller rolls back.
            transaction.Commit();

            transaction.Dispose();
            transaction = null;
        }

        private void RollbackTransaction()
        {
            try
            {
                // Rollback errors are swallowed so the exception from the action or the commit is
                // the one that propagates. The field is cleared either way, so the next
                // TransactionDo starts fresh.
                transaction.Rollback();
            }
            catch (DbException)
            {
            }
            catch (InvalidOperationException)
            {
            }

            transaction.Dispose();
            transaction = null;
        }

        void IDisposable.Dispose()
        {
            connection.Dispose();
            connection = null;
        }

        public DbCommand CreateCommand()
        {
            var dbCommand = connection.CreateCommand();
            dbCommand.Transaction = transaction;
            return dbCommand;
        }

        public void ExecuteNonQuery(string nonQuery, params object[] values)
        {
            CommandDo(nonQuery, values, c => { c.ExecuteNonQuery(); });
        }

        public int ExecuteScalar(string query, params object[] values)
        {
            int result = 0;
            CommandDo(query, values, c =>
            {
                var scalar = c.ExecuteScalar();
                // DBNull and the null from a query with no rows both give 0; a value outside the
                // int range throws OverflowException.
                result = scalar is DBNull ? 0 : Convert.ToInt32(scalar);
            });

            return result;
        }

        public DbDataReader ExecuteReader(string query, params object[] values)
        {
            DbDataReader result = null;
            CommandDo(query, values, c => { result = c.ExecuteReader(); });

            return result;
        }

        private void CommandDo(string query, object[] values, Action<DbCommand> action)
        {
            using (var dbCommand = connection.CreateCommand())
            {
                dbCommand.Transaction = transaction;
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = query;
                // Parameters are added without names, in the order of values, so the query must
                // bind them by position.
                foreach (var value in values)
                {
                    var dbParameter = dbCommand.CreateParameter();
                    dbParameter.Value = value;
                    dbCommand.Parameters.Add(dbParameter);
                }

                action(dbCommand);
            }
        }
    }
}
