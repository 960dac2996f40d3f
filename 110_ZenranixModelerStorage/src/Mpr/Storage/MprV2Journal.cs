/*
 * Records each pending unit change as an entry for an insert, update or delete, holding the unit's
 * previous contents. Entries go to a new SQLite file named mprjournal_ plus the current ticks. The
 * file is created lazily by the first Prepare call, which also fires JournalStarted. Finish then
 * flags the transaction finalized, closes the connection and deletes the file. State moves from
 * Pending through Started to Finished, and once finished the journal refuses further entries.
 */
namespace Zenranix.Modeler.Storage.Mpr.Storage;

using System.Collections.Generic;

using System;
using System.IO;
using DbConnectors;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Profiling;
using Microsoft.Data.Sqlite;

internal class MprV2Journal : BaseMprV2Journal
{
    private enum JournalState
    {
        Pending,
        Started,
        Finished
    }

    /// <summary>
    /// Only EnsureStarted moves the state out of Pending, and only Finish sets Finished.
    /// </summary>
    private JournalState state = JournalState.Pending;
    /// <summary>
    /// Incremented before each insert, so the first entry gets Sequence 1 and entries keep the
    /// order they were prepared in.
    /// </summary>
    private int sequence;
    private SqliteConnection? journalConnection;
    private IDbConnector? journalConnector;

    private readonly string journalFileName;
    private readonly string journalFilePath;


    public MprV2Journal(string mprFilePath, IFileSystem fileSystem, ILogger logger) : base(fileSystem, logger)
    {
        var id = Guid.NewGuid();
        TransactionID = id.ToString();
        var unitsDirectory = MprV2UnitContentsUtil.GetUnitContentsDirectory(mprFilePath);
        journalFileName = "mprjournal_" + DateTime.Now.Ticks;
        journalFilePath = Path.Combine(unitsDirectory, journalFileName);
    }

    public string TransactionID { get; }

    public event Action? JournalStarted;

    /// <summary>
    /// Starts the journal process. Must be called before adding any entries.
    /// </summary>
    private void Start()
    {
        var connection = SQLiteConnector.OpenConnection(journalFilePath, forceNewDatabase: true);
        journalConnection = connection;
        journalConnector = new DbConnector(connection);

        InitializeJournalDatabase();
        state = JournalState.Started;
        JournalStarted?.Invoke();
    }

    /// <summary>
    /// Marks the journal as finished and deletes the journal file without a database transaction.
    /// </summary>
    public void Finish()
    {
        // Finishing a journal that never started does nothing and leaves it Pending, so a later
        // Prepare call would still create the file.
        if (state != JournalState.Started)
        {
            return;
        }

        SetTransactionFinalized(journalFileName, journalConnector!);

        // The connection is closed before deletion so the file is no longer held open.
        journalConnection!.Dispose();
        TryDeleteJournal(journalFilePath);

        state = JournalState.Finished;
    }

    public void PrepareInsertUnit(Guid unitID)
    {
        EnsureStarted();
        InsertJournalEntry(MprV2JournalOperation.AddUnit, unitID, previousContents: null);
    }

    public void PrepareUpdateUnit(Guid unitID, byte[] previousContents)
    {
        EnsureStarted();
        InsertJournalEntry(MprV2JournalOperation.UpdateUnit, unitID, previousContents);
    }

    public void PrepareDeleteUnit(Guid unitID, byte[] previousContents)
    {
        EnsureStarted();
        InsertJournalEntry(MprV2JournalOperation.DeleteUnit, unitID, previousContents);
    }

    private void EnsureStarted()
    {
        switch (state)
        {
            case JournalState.Pending:
                Start();
                return;
            case JournalState.Started:
                return;
            default:
                // After Finish the file is gone, so further entries are refused.
                throw new InvalidOperationException("Cannot use this journal anymore");
        }
    }

    /// <summary>
    /// Works only after the first Prepare call, since the connector is created by Start.
    /// </summary>
    public IEnumerable<MprV2JournalEntry> Read() => ReadJournalEntries(journalConnector!);

    private void InitializeJournalDatabase()
    {
        using var command = journalConnector!.CreateCommand();
        command.CommandText =
            """
            CREATE TABLE JournalEntry (
                Sequence INTEGER PRIMARY KEY,
                Operation INTEGER NOT NULL,
                UnitID BLOB NOT NULL,
                PreviousContents BLOB
            );

            CREATE TABLE _Transaction (TransactionID TEXT, Finalized INTEGER DEFAULT 0);
            INSERT INTO _Transaction (TransactionID) VALUES ($TransactionID);
        """;

        // Binds the TransactionID that AbandonedMprV2Journal reads back. The new row's Finalized
        // column takes its default of 0.
        command.AddParameter(TRANSACTION_ID_COLUMN_NAME, TransactionID);

        command.ExecuteNonQuery();
    }

    private void InsertJournalEntry(MprV2JournalOperation operation, Guid unitID, byte[]? previousContents)
    {
        using var threadMeasure = PerfMetrics.MPRJournalLogSingle.Measure($"Journaling for {unitID}");

        using var command = journalConnector!.CreateCommand();
        command.CommandText =
            """
            INSERT INTO JournalEntry (Sequence, Operation, UnitID, PreviousContents)
            VALUES ($Sequence, $Operation, $UnitID, $PreviousContents);
        """;

        // Sequence is the primary key, so the pre-increment keeps each value unique within this
        // file.
        command.AddParameter(SEQUENCE_COLUMN_NAME, ++sequence);
        command.AddParameter(OPERATION_COLUMN_NAME, (int)operation);
        command.AddParameter(UNIT_ID_COLUMN_NAME, unitID, DbCommandParameterType.Blob);
        // Added units have no previous contents, so DBNull is stored.
        command.AddParameter(PREVIOUS_CONTENTS_COLUMN_NAME, previousContents ?? (object)DBNull.Value, DbCommandParameterType.Blob);

        command.ExecuteNonQuery();
    }
}
