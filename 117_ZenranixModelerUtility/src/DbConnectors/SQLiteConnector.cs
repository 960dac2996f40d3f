/*
 * Runs an action against a SQLite database file, building the connection with Mono.Data.Sqlite
 * under Mono and System.Data.SQLite elsewhere. While a call for a path is running, its connector
 * is registered in a static map. A nested call for the same path therefore reuses that connector
 * and its open transaction instead of opening a second connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Zenranix.Common;
using Zenranix.Modeler.Utility.Processes;

namespace Zenranix.Modeler.Utility.DbConnectors
{
    public static class SQLiteConnector
    {
        private static readonly Dictionary<string, IDbConnector> activeConnections = new Dictionary<string, IDbConnector>();

        private static DbConnection BuildConnection(string filePath)
        {
            return ProcessHelper.IsRunningOnMono ? BuildMonoConnection(filePath) : BuildWindowsConnection(filePath);
        }

        private static DbConnection BuildWindowsConnection(string filePath)
        {
            // FailIfMissing makes opening a nonexistent file fail rather than create it, and the
            // failure surfaces as OpenConnectionException.
            return new System.Data.SQLite.SQLiteConnection(new System.Data.SQLite.SQLiteConnectionStringBuilder
                {
                    DataSource = filePath,
                    FailIfMissing = true // Unexpected behavior: instead of failing, seems the values of other connections may be read sometimes.
                }.ConnectionString,
                true);
        }

        private static DbConnection BuildMonoConnection(string filePath)
        {
            return new Mono.Data.Sqlite.SqliteConnection(new Mono.Data.Sqlite.SqliteConnectionStringBuilder
            {
                DataSource = filePath,
                FailIfMissing = true // Unexpected behavior: instead of failing, seems the values of other connections may be read sometimes.
            }.ConnectionString);
        }

        public static void Do(string filePath, bool useTransaction, Action<IDbConnector> action)
        {
            Do(filePath, useTransaction, c => { action(c); return true; });
        }

        public static TResult Do<TResult>(string filePath, bool useTransaction, Func<IDbConnector, TResult> action)
        {
            // Avoid opening multiple connections at one time.
            // https://stackoverflow.com/questions/7466848/sqlite-howto-properly-use-newly-created-temporary-table "[...] don't make any assumptions about SQLite database being thread safe [...]".
            // https://web.archive.org/web/20140409045256/https://blog.timekeepingsolutions.com/2011/12/sqlite-is-thread-safe-but-its-not-that.html
            if (activeConnections.ContainsKey(filePath))
                return action(activeConnections[filePath]);

            using (var connector = new DbConnector(BuildConnection(filePath)))
            {
                // The connector is registered before the try and removed in the finally, so a
                // throwing action leaves no stale entry; the using then disposes the connector and
                // its connection.
                activeConnections.Add(filePath, connector);
                try
                {
                    return useTransaction ? connector.TransactionDo(() => action(connector)) : connector.WithoutTransactionDo(() => action(connector));
                }
                finally
                {
                    activeConnections.Remove(filePath);
                }
            }
        }
    }
}
