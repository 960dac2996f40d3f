/*
 * Finds a journal left behind by an interrupted MPR transaction in the unit contents folder, reads
 * its recorded entries, and finally marks it finalized and deletes it. The journal path is chosen
 * once, in the constructor. A file named exactly mprjournal wins; otherwise the newest time-named
 * mprjournal file whose Finalized flag is still 0 is used. An empty path means none was found and
 * makes every public call a no-op. Connections are opened read-only without pooling, and failures
 * are logged or turned into an empty result instead of thrown.
 */
namespace Zenranix.Modeler.Storage.Mpr.Storage;

using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using System;
using Zenranix.Common;
using Microsoft.Data.Sqlite;
using Zenranix.Modeler.Storage.DbConnectors;

internal class AbandonedMprV2Journal : BaseMprV2Journal
{
    private readonly string journalFilePath;
    private readonly string unitContentsDirectory;

    public AbandonedMprV2Journal(string mprFilePath, IFileSystem fileSystem, ILogger logger) : base(fileSystem, logger)
    {
        unitContentsDirectory = MprV2UnitContentsUtil.GetUnitContentsDirectory(mprFilePath);
        journalFilePath = GetAbandonedJournalFilePath();
    }

    /// <summary>
    /// Clears an unfinalised journalfile without a database transaction.
    /// </summary>
    public void ClearAbandonedFile()
    {
        if (string.IsNullOrWhiteSpace(journalFilePath))
        {
            return;
        }

        // Any failure while finalizing is logged inside SetTransactionFinalized, so deletion is
        // still attempted.
        SetTransactionFinalized();
        TryDeleteJournal(journalFilePath);
    }

    private void SetTransactionFinalized()
    {
        try
        {
            using var connection = GetSqliteConnection(journalFilePath);
            if (connection is null || !TryOpenConnection(connection))
            {
                return;
            }

            using var dbConnector = new DbConnector(connection);
            SetTransactionFinalized(Path.GetFileName(journalFilePath), dbConnector);
        }
        catch (Exception ex)
        {
            logger.ErrorException("An exception occurred while finalizing the abandoned transaction", ex);
        }
    }

    public Option<IList<MprV2JournalEntry>> Read(Option<string> lastMprTransactionID)
    {
        if (string.IsNullOrEmpty(journalFilePath))
        {
            return Option.None;
        }

        using var connection = GetSqliteConnection(journalFilePath);
        if (connection is null || !TryOpenConnection(connection))
        {
            return Option.None;
        }

        using var connector = new DbConnector(connection);

        // Declared outside the try but only called inside it, so a SQLite error from this query is
        // handled by the catch below.
        string? GetJournalTransactionID()
        {
            using var command = connector.CreateCommand();
            command.CommandText =
                """
                SELECT TransactionID FROM _Transaction;
            """;
            return (string)command.ExecuteScalar()!;
        }

        try
        {
            // If the journal carries the same transaction ID as the caller's, nothing is returned.
            // With no ID given, the entries are always read.
            if (lastMprTransactionID.HasValue && GetJournalTransactionID() == lastMprTransactionID.Value)
            {
                return Option.None;
            }

            return Option.From(ReadJournalEntries(connector));
        }
        catch (SqliteException readException) when (readException.SqliteErrorCode == 1)
        {
            return Option.None;
        }
    }

    private string GetAbandonedJournalFilePath()
    {
        // Without a unit contents folder there can be no journal, and the empty path disables the
        // other methods.
        if (!fileSystem.DirectoryExists(unitContentsDirectory))
        {
            return string.Empty;
        }

        var abandonedJournalFilePath = string.Empty;

        try
        {
            var oldNamedJournalFilePath = GetOldNamedJournalFilePath();
            abandonedJournalFilePath = !string.IsNullOrEmpty(oldNamedJournalFilePath)
                ? oldNamedJournalFilePath
                : GetTimeNamedNonFinalizedJournalFilePath();
        }
        catch (Exception ex)
        {
            logger.ErrorException("An exception occurred while finding the rollback journal file for MPRV2.", ex);
        }

        return abandonedJournalFilePath;
    }

    private string GetOldNamedJournalFilePath()
    {
        // The pattern has no wildcard, so only a file named exactly mprjournal matches.
        var oldFiles = fileSystem.GetFilesInDirectory(unitContentsDirectory, "mprjournal", SearchOption.TopDirectoryOnly);
        return oldFiles.Length == 0
            ? string.Empty
            : oldFiles[0];
    }

    private string GetTimeNamedNonFinalizedJournalFilePath() => fileSystem
            .GetFilesInDirectory(unitContentsDirectory, "mprjournal*", SearchOption.TopDirectoryOnly)
            .OrderByDescending(name => name)
            .FirstOrDefault(journalFile =>
            {
                try
                {
                    using var connection = GetSqliteConnection(journalFile);
                    if (connection is null || !TryOpenConnection(connection))
                    {
                        return false;
                    }
                    using var connector = new DbConnector(connection);
                    using var command = connector.CreateCommand();
                    command.CommandText = "SELECT Finalized FROM _Transaction;";
                    // A missing row makes the scalar null, which does not equal 0, so such a file
                    // is not picked.
                    var isNotFinalized = (long?)command.ExecuteScalar() == 0;
                    return isNotFinalized;
                }
                catch (Exception ex)
                {
                    logger.ErrorException("An exception occurred while finding the journal file.", ex);
                }

                return false;
            }) ?? string.Empty;

    [CanBeNull]
    private SqliteConnection? GetSqliteConnection(string filePath)
    {
        SqliteConnection? connection = null;
        try
        {
            var connectionStringBuilder = new SqliteConnectionStringBuilder()
            {
                DataSource = filePath,
                Pooling = false,
                Mode = SqliteOpenMode.ReadOnly
            };
            connection = new SqliteConnection(connectionStringBuilder.ConnectionString);
        }
        catch (Exception ex)
        {
            logger.ErrorException("An exception occurred while establishing SqlLite Connection.", ex);
        }

        return connection;
    }

    private static bool TryOpenConnection(SqliteConnection connection)
    {
        try
        {
            connection.Open();
            return true;
        }
        catch (SqliteException ex) when (ex.SqliteErrorCode == 14)
        {
            // unable to open the database file
            return false;
        }
    }
}
