/*
 * Shared pieces for MPR journals kept as SQLite files. They cover the table and column names,
 * reading journal entries back in the order they were written, setting the Finalized flag, and
 * deleting the journal file with errors logged.
 */
namespace Zenranix.Modeler.Storage.Mpr.Storage;

using Zenranix.Modeler.Utility.Logging;
using System.Collections.Generic;

using System;
using System.Data;
using DbConnectors;
using Zenranix.Modeler.Utility;

/// <summary>
/// Contains all base-implementations for MPRV2 journaling. All implementations can be found in its implementors.
/// </summary>
internal class BaseMprV2Journal
{
    protected const string JOURNAL_ENTRY_TABLE_NAME = "JournalEntry";
    protected const string SEQUENCE_COLUMN_NAME = "Sequence";
    protected const string OPERATION_COLUMN_NAME = "Operation";
    protected const string UNIT_ID_COLUMN_NAME = "UnitID";
    protected const string PREVIOUS_CONTENTS_COLUMN_NAME = "PreviousContents";

    protected const string TRANSACTION_TABLE_NAME = "_Transaction";
    protected const string TRANSACTION_ID_COLUMN_NAME = "TransactionID";
    protected const string FINALIZED_COLUMN_NAME = "Finalized";

    protected readonly IFileSystem fileSystem;
    protected readonly ILogger logger;

    public BaseMprV2Journal(IFileSystem fileSystem, ILogger logger)
    {
        this.fileSystem = fileSystem;
        this.logger = logger;
    }

    protected static IList<MprV2JournalEntry> ReadJournalEntries(IDbConnector connector)
    {
        var entries = new List<MprV2JournalEntry>();
        using (var command = connector.CreateCommand())
        {
            command.CommandText =
                """
                SELECT Operation, UnitID, PreviousContents
                FROM JournalEntry
                ORDER BY Sequence;
            """;

            // Each row becomes an entry built from its operation code, unit GUID and previous
            // contents. A NULL PreviousContents, as written for added units, comes back as null
            // through the as cast.
            using var reader = command.ExecuteReader();

            while (reader.Read())
            {
                entries.Add(new MprV2JournalEntry(
                    (MprV2JournalOperation)reader.GetInt32(reader.GetOrdinal(OPERATION_COLUMN_NAME)),
                    reader.GetGuid(reader.GetOrdinal(UNIT_ID_COLUMN_NAME)),
                    reader.GetValue(reader.GetOrdinal(PREVIOUS_CONTENTS_COLUMN_NAME)) as byte[]));
            }

            return entries;
        }
    }

    protected void TryDeleteJournal(string filePathToDelete)
    {
        try
        {
            // Errors are logged and swallowed, so a journal that cannot be deleted stays on disk
            // without stopping the caller.
            fileSystem.DeleteFile(filePathToDelete);
        }
        catch (Exception ex)
        {
            logger.ErrorException("An exception occurred while deleting the MPRV2 journal file.", ex);
        }
    }

    protected static void SetTransactionFinalized(string fileName, IDbConnector dbConnector)
    {
        // Journals without the Finalized column are left untouched rather than failing the update.
        if (!FinalizedColumnExistsForJournal(fileName))
        {
            return;
        }

        using var command = dbConnector.CreateCommand();
        command.CommandText = "UPDATE _Transaction SET Finalized = 1;";
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Only names containing mprjournal_ count as having the column. For example, mprjournal_123
    /// passes, while the plain name mprjournal and a null name return false.
    /// </summary>
    protected static bool FinalizedColumnExistsForJournal(string fileName) => fileName?.Contains("mprjournal_") ?? false;
}
