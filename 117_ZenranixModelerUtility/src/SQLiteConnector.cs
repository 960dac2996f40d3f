/*
 * Runs caller actions against a SQLite file, opening a connection for the outermost call and
 * closing it afterwards, with or without a transaction. The first pair of Do methods registers the
 * connector by file path while the call runs. Nested Do calls for that path then reuse its
 * connection and any open transaction. Commands built here take the current transaction. The
 * second pair of Do methods opens its own connection through the storage layer and never looks at
 * that registry.
 */
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;
using Zenranix.Common;

namespace Zenranix.Modeler.Utility
{
    public class SQLiteConnector : IDisposable
    {
        /// <summary>
        /// Thrown by TryOpenConnection when Open fails with a DbException; it keeps only that
        /// exception's message, not the exception itself.
        /// </summary>
        public class OpenConnectionException : ApplicationException
        {
            public OpenConnectionException(string message) : base(message) { }
        }

        /// <summary>
        /// Keyed by the exact path string given to Do, so two spellings of one file get separate
        /// connectors; an entry lives only while the outermost Do for that path runs.
        /// </summary>
        private static readonly Dictionary<string, SQLiteConnector> activeConnections = new Dictionary<string, SQLiteConnector>();

        private SqliteConnection? connection;
        /// <summary>
        /// Non-null only between BeginTransaction and the commit or rollback; nested TransactionDo
        /// calls and every command built here pick it up.
        /// </summary>
        private SqliteTransaction? transaction;

        public string FilePath { get; private set; }

        /// <summary>
        /// The connection is built here but not opened; each TransactionDo or WithoutTransactionDo
        /// opens and closes it.
        /// </summary>
        private SQLiteConnector([NotNull] string filePath)
        {
            this.connection = BuildConnection(filePath);
            this.FilePath = filePath;
        }

        private static SqliteConnection BuildConnection(string filePath)
        {
            // ReadWrite (without Create) makes opening a path with no file fail instead of creating
            // an empty database.
            SqliteConnectionStringBuilder? builder = new SqliteConnectionStringBuilder() { DataSource = filePath, Mode = SqliteOpenMode.ReadWrite };
            return new SqliteConnection(builder.ConnectionString);
        }

        public static void Do(string filePath, bool useTransaction, Action<SQLiteConnector> action)
        {
            // Wraps the action so the generic form can be reused; the returned true is discarded.
            Do<bool>(filePath, useTransaction, (c) => {
                action(c);
                return true;
            });
        }

        public static TResult Do<TResult>(string filePath, bool useTransaction, Func<SQLiteConnector, TResult> action)
        {
            // A nested call for a path already in use runs directly on the outer connector, so its
            // useTransaction is ignored and its work joins whatever transaction the outer call
            // holds.
            if (activeConnections.ContainsKey(filePath))
            {
                return action(activeConnections[filePath]);
            }
            using (SQLiteConnector? connector = new SQLiteConnector(filePath))
            {
                // Registered before the action runs, so that Do calls made inside the action find
                // this connector.
                activeConnections.Add(filePath, connector);
                try
                {
                    TResult result = useTransaction ?
                                     connector.TransactionDo(() => action(connector)) :
                                     connector.WithoutTransactionDo(() => action(connector));
                    return result;
                }
                finally
                {
                    // Removed before the using disposes the connector, also when the action
                    // throws, so a later call builds a fresh one.
                    activeConnections.Remove(filePath);
                }
            }
        }

        /// <summary>
        /// The form the settings manager uses: the action gets the storage's IDbConnector over one
        /// connection to the file. readOnly stands where the form above has useTransaction (its
        /// callers update and insert under readOnly: true), so true runs the action in one
        /// transaction that commits when it returns.
        /// </summary>
        public static void Do(string filePath, bool readOnly, Action<Zenranix.Modeler.Storage.DbConnectors.IDbConnector> action)
        {
            // The explicitly typed lambda parameter selects the IDbConnector overload of
            // Do<TResult> below, not the SQLiteConnector one.
            Do<bool>(filePath, readOnly, (Zenranix.Modeler.Storage.DbConnectors.IDbConnector db) => {
                action(db);
                return true;
            });
        }

        public static TResult Do<TResult>(string filePath, bool readOnly, Func<Zenranix.Modeler.Storage.DbConnectors.IDbConnector, TResult> action)
        {
            // As the other form's ReadWrite mode refuses it, a missing file is not created; its callers catch this.
            if (!System.IO.File.Exists(filePath))
                throw new System.IO.FileNotFoundException("The SQLite file does not exist.", filePath);
            using (SqliteConnection sqliteConnection = Zenranix.Modeler.Storage.Mpr.Storage.SQLiteConnector.OpenConnection(filePath))
            {
                var connector = new Zenranix.Modeler.Storage.Mpr.Storage.DbConnector(sqliteConnection);
                // With readOnly false the action runs with no transaction.
                if (!readOnly)
                {
                    return action(connector);
                }
                // If the action throws, Commit is skipped and the using disposes the transaction
                // without committing it.
                using (SqliteTransaction sqliteTransaction = sqliteConnection.BeginTransaction())
                {
                    connector.Transaction = sqliteTransaction;
                    TResult result = action(connector);
                    sqliteTransaction.Commit();
                    return result;
                }
            }
        }

        private TResult TransactionDo<TResult>([InstantHandle] Func<TResult> action)
        {
            // Inside an already open transaction the action simply joins it, and the outer call
            // handles the commit and the close.
            if (this.transaction is not null)
            {
                return action();
            }
            // Called before the try, so an open failure propagates without the rollback or Close
            // in the finally.
            TryOpenConnection();
            try
            {
                this.transaction = connection.BeginTransaction();
                TResult? result = action();
                // Commit clears the transaction field, so the finally rolls back only when the
                // action, BeginTransaction or the commit threw.
                CommitTransaction();
                return result;
            }
            finally
            {
                if (this.transaction is not null)
                {
                    RollbackTransaction();
                }

                // Close errors are swallowed so they don't replace the action's result or
                // exception.
                try
                {
                    connection.Close();
                }
                catch (System.Data.Common.DbException)
                {
                }
            }
        }

        private TResult WithoutTransactionDo<TResult>([InstantHandle] Func<TResult> action)
        {
            TryOpenConnection();
            try
            {
                return action();
            }
            finally
            {
                try
                {
                    connection.Close();
                }
                catch (System.Data.Common.DbException)
                {
                }
            }
        }

        private void TryOpenConnection()
        {
            if (connection is null)
            {
                throw new ObjectDisposedException("This SQLiteConnector instance has already been disposed.");
            }
            try
            {
                connection.Open();
            }
            catch (System.Data.Common.DbException ex)
            {
                throw new OpenConnectionException(ex.Message);
            }
        }

        private void CommitTransaction()
        {
            transaction?.Commit();
            // The transaction is disposed and cleared after a successful commit; a failed commit
            // is rethrown and the caller's rollback clears it, so the connector can start a new one.
            transaction?.Dispose();
            transaction = null;
        }

        private void RollbackTransaction()
        {
            // Rollback errors of these two kinds are ignored, so the transaction is still disposed
            // and cleared and the caller's finally goes on to close the connection.
            try
            {
                transaction?.Rollback();
            }
            catch (System.Data.Common.DbException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            transaction?.Dispose();
            transaction = null;
        }

        /// <summary>
        /// Explicit implementation, reached through IDisposable as the using in Do does; afterwards
        /// the connection is null, so TryOpenConnection throws ObjectDisposedException.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.connection?.Dispose();
            this.connection = null;
        }

        public SqliteCommand CreateCommand()
        {
            // The caller owns and disposes the command; outside a transaction its Transaction is
            // null.
            SqliteCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            return command;
        }

        public void ExecuteNonQuery(string nonQuery, params object[] values)
        {
            CommandDo(nonQuery, values, command => command.ExecuteNonQuery());
        }

        public int ExecuteScalar(string query, params object[] values)
        {
            var result = 0;
            // The scalar is converted with Convert.ToInt32: a COUNT(*) of 3 comes back from SQLite
            // as the long 3 and returns 3, and a null result gives 0.
            CommandDo(query, values, c => result = Convert.ToInt32(c.ExecuteScalar()));
            return result;
        }

        public System.Data.Common.DbDataReader ExecuteReader(string query, params object[] values)
        {
            SqliteDataReader? result = null;
            CommandDo(query, values, c => result = c.ExecuteReader());
            // The caller owns the returned reader and must dispose it.
            return result!;
        }

        private void CommandDo(string query, object[] values, Action<SqliteCommand> action)
        {
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandType = System.Data.CommandType.Text;
                command.CommandText = query;
                // Each value becomes one unnamed parameter, added in the order given; an empty
                // array adds none.
                foreach (var t in values)
                {
                    var p = command.CreateParameter();
                    p.Value = t;
                    command.Parameters.Add(p);
                }
                action(command);
            }
        }
    }
}
