/*
 * Reads and writes an app's model units in an .mpr SQLite file. Each Do call opens its own
 * connection and service, starts a transaction, checks that a format 2 contents folder belongs to
 * this file, runs the action and then commits, or rolls back if the action throws. The service
 * shares one connector, and therefore one transaction, between the metadata and unit repositories.
 * The unit repository asks the metadata repository for the format once and uses it to decide
 * whether unit contents live in the Contents column or in a file per unit. MetadataStore computes
 * the versions and schema hash stored in new files.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Data.Sqlite;
using Zenranix.Common;
using Zenranix.Modeler.Storage.Caches;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Storage.Mpr.Storage.SQLite
{
	/// <summary>
	/// Opens an .mpr file (an SQLite database with a Unit table and a _MetaData table) for the
	/// duration of one action; the changes of the action are committed when it returns and rolled
	/// back when it throws.
	/// </summary>
	[Service]
	internal class MprStorageManager : IMprStorageManager
	{
		/// <summary>
		/// The order matters: the ownership check runs before the database is opened with
		/// forceNewDatabase, and the contents folder and name file are written only after the
		/// tables are committed.
		/// </summary>
		public void InitializeMpr(string mprFilePath, MprMetadata metadata)
		{
			if (metadata.FormatVersion == DatabaseFormat.Version2)
			{
				ThrowIfContentsBelongToAnotherMpr(mprFilePath, whileCreatingMpr: true);
			}

			using (var connection = SQLiteConnector.OpenConnection(mprFilePath, forceNewDatabase: true))
			using (var service = new MprStorageService(mprFilePath, connection))
			{
				// Begins the transaction, so the creation of both tables and the metadata row are
				// committed together by FinalizeChanges.
				service.PrepareForAccess();
				service.UnitRepository.CreateUnitTable();
				service.MetadataRepository.CreateAndPopulateMetadataTable(metadata);
				service.FinalizeChanges();
			}

			// If creating the tables threw, this point is never reached, so a failed
			// initialization leaves no contents folder or name file behind.
			if (metadata.FormatVersion == DatabaseFormat.Version2)
			{
				Directory.CreateDirectory(MprV2UnitContentsUtil.GetUnitContentsDirectory(mprFilePath));
				// The contents folder records which .mpr file it belongs to.
				File.WriteAllText(MprV2UnitContentsUtil.GetMprNameFilePath(mprFilePath), Path.GetFileName(mprFilePath));
			}
		}

		/// <summary>
		/// The contents folder of a format 2 file may serve only the .mpr file named in its mprname
		/// file, so that two .mpr files in one folder do not share unit contents.
		/// </summary>
		private static void ThrowIfContentsBelongToAnotherMpr(string mprFilePath, bool whileCreatingMpr)
		{
			// A contents folder without an mprname file puts no restriction on which .mpr file may
			// use it.
			var mprNameFile = MprV2UnitContentsUtil.GetMprNameFilePath(mprFilePath);
			if (!File.Exists(mprNameFile))
			{
				return;
			}
			// Trim removes surrounding whitespace such as a trailing newline; the comparison
			// ignores case, so a recorded "App.mpr" matches a file named "app.MPR".
			var recordedName = File.ReadAllText(mprNameFile).Trim();
			if (!string.Equals(recordedName, Path.GetFileName(mprFilePath), StringComparison.OrdinalIgnoreCase))
			{
				throw new StorageMprNameDiscrepancyException(mprFilePath, recordedName, whileCreatingMpr);
			}
		}

		/// <summary>
		/// Wraps the action in a function returning true, so both overloads share one transactional
		/// path.
		/// </summary>
		public void Do(string mprFilePath, Action<IMprStorageService> action)
		{
			Do(mprFilePath, service =>
			{
				action(service);
				return true;
			});
		}

		public T Do<T>(string mprFilePath, Func<IMprStorageService, T> action)
		{
			// A new connection is opened for every call; the service is declared after the
			// connection, so it is disposed first and rolls back anything not committed before the
			// connection closes.
			using (var connection = SQLiteConnector.OpenConnection(mprFilePath))
			using (var service = new MprStorageService(mprFilePath, connection))
			{
				try
				{
					service.PrepareForAccess();
				}
				catch (SqliteException e) when (e.SqliteErrorCode == MprMetadataRepository.SQLITE_NOTADB)
				{
					throw new StorageFormatException("The file is not an SQLite database: " + e.Message);
				}
				// The metadata is read inside the new transaction; only format 2 files are
				// checked, because format 1 keeps its contents in the database.
				if (service.MetadataRepository.RetrieveMetadata().FormatVersion == DatabaseFormat.Version2)
				{
					ThrowIfContentsBelongToAnotherMpr(mprFilePath, whileCreatingMpr: false);
				}
				T result;
				try
				{
					result = action(service);
				}
				catch
				{
					service.RollbackChanges();
					throw;
				}
				// Commits only after the action returned normally.
				service.FinalizeChanges();
				return result;
			}
		}

		/// <summary>
		/// Goes through Do, so reading the metadata also runs the format 2 ownership check.
		/// </summary>
		public MprMetadata RetrieveMetadata(string mprFilePath)
		{
			return Do(mprFilePath, service => service.MetadataRepository.RetrieveMetadata());
		}
	}

	/// <summary>
	/// One open .mpr file with its transaction.
	/// </summary>
	internal sealed class MprStorageService : IMprStorageService
	{
		private readonly SqliteConnection connection;
		/// <summary>
		/// Holds the current transaction; both repositories get this connector, so their commands
		/// all run in the same transaction.
		/// </summary>
		private readonly DbConnector connector;
		private readonly MprMetadataRepository metadataRepository;
		private readonly MprUnitRepository unitRepository;

		public MprStorageService(string mprFilePath, SqliteConnection connection)
		{
			this.connection = connection;
			connector = new DbConnector(connection);
			metadataRepository = new MprMetadataRepository(connector);
			unitRepository = new MprUnitRepository(mprFilePath, connector, metadataRepository);
		}

		public IMprMetadataRepository MetadataRepository => metadataRepository;

		public IMprUnitRepository UnitRepository => unitRepository;

		/// <summary>
		/// The transaction is detached only while VACUUM runs and is put back in the finally block,
		/// so later commands and FinalizeChanges use it even when VACUUM fails.
		/// </summary>
		public void Vacuum()
		{
			// VACUUM cannot run inside a transaction.
			var transaction = connector.Transaction;
			connector.Transaction = null;
			try
			{
				using var command = connector.CreateCommand();
				command.CommandText = "VACUUM;";
				command.ExecuteNonQuery();
			}
			finally
			{
				connector.Transaction = transaction;
			}
		}

		public object ReadPragma(PragmaStatements pragma)
		{
			// The pragma name comes from the enum's Description, never from outside input.
			var name = typeof(PragmaStatements).GetField(pragma.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description ?? pragma.ToString();
			using var command = connector.CreateCommand();
			command.CommandText = "PRAGMA " + name + ";";
			return command.ExecuteScalar();
		}

		/// <summary>
		/// Starts a transaction only when none is open, so calling it twice keeps the first one.
		/// </summary>
		public void PrepareForAccess()
		{
			if (connector.Transaction == null)
			{
				connector.Transaction = connection.BeginTransaction();
			}
		}

		/// <summary>
		/// After commit the transaction is disposed and cleared, so PrepareForAccess can start a
		/// new one and a later rollback or Dispose does nothing; with no open transaction it does
		/// nothing at all.
		/// </summary>
		public void FinalizeChanges()
		{
			connector.Transaction?.Commit();
			connector.Transaction?.Dispose();
			connector.Transaction = null;
		}

		public void RollbackChanges()
		{
			connector.Transaction?.Rollback();
			connector.Transaction?.Dispose();
			connector.Transaction = null;
		}

		/// <summary>
		/// Anything not finalized is discarded when the service is disposed; after FinalizeChanges
		/// this does nothing because the transaction is already cleared.
		/// </summary>
		public void Dispose()
		{
			RollbackChanges();
		}
	}

	/// <summary>
	/// The one-row _MetaData table.
	/// </summary>
	internal sealed class MprMetadataRepository : IMprMetadataRepository
	{
		private readonly DbConnector connector;

		public MprMetadataRepository(DbConnector connector)
		{
			this.connector = connector;
		}

		/// <summary>
		/// Creates the table and inserts its single row with two commands that run in the caller's
		/// transaction.
		/// </summary>
		public void CreateAndPopulateMetadataTable(MprMetadata metadata)
		{
			using (var command = connector.CreateCommand())
			{
				command.CommandText =
					$"CREATE TABLE {StorageConstants.METADATA_TABLE_NAME} (" +
					$"{StorageConstants.FORMAT_VERSION_COLUMN_NAME} INTEGER, " +
					$"{StorageConstants.PRODUCT_VERSION_COLUMN_NAME} TEXT, " +
					$"{StorageConstants.BUILD_VERSION_COLUMN_NAME} TEXT, " +
					$"{StorageConstants.SCHEMA_HASH_COLUMN_NAME} TEXT, " +
					$"{StorageConstants.DISABLE_AUTO_MPR_V2_UPGRADE_COLUMN_NAME} INTEGER);";
				command.ExecuteNonQuery();
			}
			using (var command = connector.CreateCommand())
			{
				command.CommandText =
					$"INSERT INTO {StorageConstants.METADATA_TABLE_NAME} " +
					$"({StorageConstants.FORMAT_VERSION_COLUMN_NAME}, {StorageConstants.PRODUCT_VERSION_COLUMN_NAME}, {StorageConstants.BUILD_VERSION_COLUMN_NAME}, {StorageConstants.SCHEMA_HASH_COLUMN_NAME}, {StorageConstants.DISABLE_AUTO_MPR_V2_UPGRADE_COLUMN_NAME}) " +
					"VALUES ($FormatVersion, $ProductVersion, $BuildVersion, $SchemaHash, $DisableAutoMprV2Upgrade);";
				AddValues(command, metadata);
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// A file that is not a database gives a StorageFormatException; any other SQLite failure,
		/// such as a missing table, gives a StorageMetadataException that wraps it.
		/// </summary>
		public MprMetadata RetrieveMetadata()
		{
			try
			{
				return ReadMetadata();
			}
			catch (SqliteException e) when (e.SqliteErrorCode == SQLITE_NOTADB)
			{
				throw new StorageFormatException("The file is not an SQLite database: " + e.Message);
			}
			catch (SqliteException e)
			{
				throw new StorageMetadataException("The table " + StorageConstants.METADATA_TABLE_NAME + " is missing or of the wrong format.", e);
			}
		}

		// SQLite's result code for a file that is not a database.
		internal const int SQLITE_NOTADB = 26;

		/// <summary>
		/// SELECT * with name lookups lets files that lack later columns still be read; a missing
		/// column or NULL value gives null text or the fallback number.
		/// </summary>
		private MprMetadata ReadMetadata()
		{
			using var command = connector.CreateCommand();
			command.CommandText = $"SELECT * FROM {StorageConstants.METADATA_TABLE_NAME} LIMIT 1;";
			using var reader = command.ExecuteReader();
			// An existing but empty table is an error, because a file without metadata has no
			// format.
			if (!reader.Read())
			{
				throw new StorageMetadataException("The file holds no metadata.", null);
			}

			string Text(string column) => HasColumn(reader, column) && !reader.IsDBNull(reader.GetOrdinal(column)) ? reader.GetString(reader.GetOrdinal(column)) : null;
			// For example, a file with no disable column gives 0, which becomes false in the last
			// argument.
			long Number(string column, long fallback) => HasColumn(reader, column) && !reader.IsDBNull(reader.GetOrdinal(column)) ? reader.GetInt64(reader.GetOrdinal(column)) : fallback;

			// Files without a format column are of the first format.
			return new MprMetadata(
				(DatabaseFormat)Number(StorageConstants.FORMAT_VERSION_COLUMN_NAME, (long)DatabaseFormat.Version1),
				Text(StorageConstants.PRODUCT_VERSION_COLUMN_NAME),
				Text(StorageConstants.BUILD_VERSION_COLUMN_NAME),
				Text(StorageConstants.SCHEMA_HASH_COLUMN_NAME),
				Number(StorageConstants.DISABLE_AUTO_MPR_V2_UPGRADE_COLUMN_NAME, 0) != 0);
		}

		/// <summary>
		/// The two columns that older files may lack are added before the UPDATE, which would fail
		/// if it named a missing column; the UPDATE has no WHERE, so it sets every row of the
		/// one-row table.
		/// </summary>
		public void UpdateMetadata(MprMetadata metadata)
		{
			EnsureColumn(StorageConstants.FORMAT_VERSION_COLUMN_NAME, "INTEGER");
			EnsureColumn(StorageConstants.DISABLE_AUTO_MPR_V2_UPGRADE_COLUMN_NAME, "INTEGER");
			using var command = connector.CreateCommand();
			command.CommandText =
				$"UPDATE {StorageConstants.METADATA_TABLE_NAME} SET " +
				$"{StorageConstants.FORMAT_VERSION_COLUMN_NAME} = $FormatVersion, " +
				$"{StorageConstants.PRODUCT_VERSION_COLUMN_NAME} = $ProductVersion, " +
				$"{StorageConstants.BUILD_VERSION_COLUMN_NAME} = $BuildVersion, " +
				$"{StorageConstants.SCHEMA_HASH_COLUMN_NAME} = $SchemaHash, " +
				$"{StorageConstants.DISABLE_AUTO_MPR_V2_UPGRADE_COLUMN_NAME} = $DisableAutoMprV2Upgrade;";
			AddValues(command, metadata);
			command.ExecuteNonQuery();
		}

		public DatabaseFormat RetrieveFormat() => RetrieveMetadata().FormatVersion;

		/// <summary>
		/// The enum and the bool are stored as 64-bit integers, the bool as 1 or 0, which is what
		/// ReadMetadata reads back.
		/// </summary>
		private static void AddValues(DbConnectors.IDbCommand command, MprMetadata metadata)
		{
			command.AddParameter("FormatVersion", (long)metadata.FormatVersion);
			command.AddParameter("ProductVersion", metadata.ProductVersion);
			command.AddParameter("BuildVersion", metadata.BuildVersion);
			command.AddParameter("SchemaHash", metadata.SchemaHash);
			command.AddParameter("DisableAutoMprV2Upgrade", metadata.DisableAutoMprV2Upgrade ? 1L : 0L);
		}

		/// <summary>
		/// Adds a column only when the table does not already have it, so calling it again is
		/// harmless.
		/// </summary>
		private void EnsureColumn(string column, string type)
		{
			using (var command = connector.CreateCommand())
			{
				// LIMIT 0 returns no rows, but the reader still lists the column names; the reader
				// is closed before the ALTER runs.
				command.CommandText = $"SELECT * FROM {StorageConstants.METADATA_TABLE_NAME} LIMIT 0;";
				using var reader = command.ExecuteReader();
				if (HasColumn(reader, column))
				{
					return;
				}
			}
			using (var command = connector.CreateCommand())
			{
				command.CommandText = $"ALTER TABLE {StorageConstants.METADATA_TABLE_NAME} ADD COLUMN {column} {type};";
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Column names are compared without regard to case, as SQLite treats them.
		/// </summary>
		private static bool HasColumn(System.Data.IDataRecord record, string column)
		{
			for (var i = 0; i < record.FieldCount; i++)
			{
				if (string.Equals(record.GetName(i), column, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// The Unit table. In format version 1 a unit's contents are in its row; in format version 2
	/// they are in a file of their own in the folder beside the .mpr file.
	/// </summary>
	internal sealed class MprUnitRepository : IMprUnitRepository
	{
		/// <summary>
		/// Every column except Contents, which is appended only when contents are read from the
		/// database.
		/// </summary>
		private const string COLUMNS =
			StorageConstants.UNIT_ID_COLUMN_NAME + ", " + StorageConstants.CONTAINER_ID_COLUMN_NAME + ", " + StorageConstants.CONTAINMENT_NAME_COLUMN_NAME + ", " +
			StorageConstants.TREE_CONFLICT_COLUMN_NAME + ", " + StorageConstants.CONTENTS_HASH_COLUMN_NAME + ", " + StorageConstants.CONTENTS_CONFLICTS_COLUMN_NAME;

		private readonly string mprFilePath;
		private readonly DbConnector connector;
		private readonly MprMetadataRepository metadataRepository;
		/// <summary>
		/// Null until first needed; afterwards the format is kept for the life of this repository.
		/// </summary>
		private DatabaseFormat? format;

		public MprUnitRepository(string mprFilePath, DbConnector connector, MprMetadataRepository metadataRepository)
		{
			this.mprFilePath = mprFilePath;
			this.connector = connector;
			this.metadataRepository = metadataRepository;
		}

		/// <summary>
		/// The first use reads the format from the metadata table; later uses reuse the cached
		/// value.
		/// </summary>
		private bool ContentsInFiles => (format ??= metadataRepository.RetrieveFormat()) == DatabaseFormat.Version2;

		public void CreateUnitTable()
		{
			using var command = connector.CreateCommand();
			// Creates the table and an index on the container ID in one command, which speeds up
			// the ChildUnits query by container.
			command.CommandText =
				$"CREATE TABLE {StorageConstants.UNIT_TABLE_NAME} (" +
				$"{StorageConstants.UNIT_ID_COLUMN_NAME} BLOB PRIMARY KEY, " +
				$"{StorageConstants.CONTAINER_ID_COLUMN_NAME} BLOB, " +
				$"{StorageConstants.CONTAINMENT_NAME_COLUMN_NAME} TEXT, " +
				$"{StorageConstants.TREE_CONFLICT_COLUMN_NAME} INTEGER, " +
				$"{StorageConstants.CONTENTS_HASH_COLUMN_NAME} TEXT, " +
				$"{StorageConstants.CONTENTS_CONFLICTS_COLUMN_NAME} TEXT, " +
				$"{StorageConstants.CONTENTS_COLUMN_NAME} BLOB);" +
				$"CREATE INDEX IF NOT EXISTS {StorageConstants.UNIT_TABLE_NAME}_{StorageConstants.CONTAINER_ID_COLUMN_NAME} ON {StorageConstants.UNIT_TABLE_NAME} ({StorageConstants.CONTAINER_ID_COLUMN_NAME});";
			command.ExecuteNonQuery();
		}

		public void InsertOrUpdateUnit(bool isNew, Guid unitID, Guid containerID, string containmentName, TreeConflictType treeConflict, string contentsHash,
			IList<ContentsConflictItem> contentsConflicts, byte[] contents)
		{
			using (var command = connector.CreateCommand())
			{
				// A plain INSERT fails when the unit ID already exists, because it is the primary
				// key, while INSERT OR REPLACE overwrites that row.
				command.CommandText = (isNew ? "INSERT" : "INSERT OR REPLACE") + $" INTO {StorageConstants.UNIT_TABLE_NAME} ({COLUMNS}, {StorageConstants.CONTENTS_COLUMN_NAME}) " +
					"VALUES ($UnitID, $ContainerID, $ContainmentName, $TreeConflict, $ContentsHash, $ContentsConflicts, $Contents);";
				// GUIDs are stored as their 16-byte arrays, the same form Load turns back into
				// GUIDs.
				command.AddParameter("UnitID", unitID.ToByteArray());
				command.AddParameter("ContainerID", containerID.ToByteArray());
				command.AddParameter("ContainmentName", containmentName ?? "");
				command.AddParameter("TreeConflict", (long)treeConflict);
				command.AddParameter("ContentsHash", contentsHash);
				command.AddParameter("ContentsConflicts", ContentsConflictItem.ConvertToJson(contentsConflicts));
				// In format 2 the Contents column is set to NULL and the bytes go to the unit's
				// own file instead.
				command.AddParameter("Contents", ContentsInFiles ? null : contents, DbConnectors.DbCommandParameterType.Blob);
				command.ExecuteNonQuery();
			}
			// The file is written only after the row was stored, so a failed insert leaves no
			// contents file; in format 1 this does nothing.
			WriteContentsFile(unitID, contents);
		}

		/// <summary>
		/// Changes only where the unit is contained; an unknown unit ID updates no row and raises
		/// no error.
		/// </summary>
		public void UpdateUnitContainer(Guid unitID, Guid containerID, string containmentName)
		{
			using var command = connector.CreateCommand();
			command.CommandText = $"UPDATE {StorageConstants.UNIT_TABLE_NAME} SET {StorageConstants.CONTAINER_ID_COLUMN_NAME} = $ContainerID, " +
				$"{StorageConstants.CONTAINMENT_NAME_COLUMN_NAME} = $ContainmentName WHERE {StorageConstants.UNIT_ID_COLUMN_NAME} = $UnitID;";
			command.AddParameter("ContainerID", containerID.ToByteArray());
			command.AddParameter("ContainmentName", containmentName ?? "");
			command.AddParameter("UnitID", unitID.ToByteArray());
			command.ExecuteNonQuery();
		}

		public void UpdateUnitTreeConflict(Guid unitID, TreeConflictType treeConflict)
		{
			using var command = connector.CreateCommand();
			command.CommandText = $"UPDATE {StorageConstants.UNIT_TABLE_NAME} SET {StorageConstants.TREE_CONFLICT_COLUMN_NAME} = $TreeConflict WHERE {StorageConstants.UNIT_ID_COLUMN_NAME} = $UnitID;";
			command.AddParameter("TreeConflict", (long)treeConflict);
			command.AddParameter("UnitID", unitID.ToByteArray());
			command.ExecuteNonQuery();
		}

		public void UpdateUnitContents(Guid unitID, string contentsHash, IList<ContentsConflictItem> contentsConflicts, byte[] contents)
		{
			using (var command = connector.CreateCommand())
			{
				command.CommandText = $"UPDATE {StorageConstants.UNIT_TABLE_NAME} SET {StorageConstants.CONTENTS_HASH_COLUMN_NAME} = $ContentsHash, " +
					$"{StorageConstants.CONTENTS_CONFLICTS_COLUMN_NAME} = $ContentsConflicts, {StorageConstants.CONTENTS_COLUMN_NAME} = $Contents " +
					$"WHERE {StorageConstants.UNIT_ID_COLUMN_NAME} = $UnitID;";
				command.AddParameter("ContentsHash", contentsHash);
				command.AddParameter("ContentsConflicts", ContentsConflictItem.ConvertToJson(contentsConflicts));
				command.AddParameter("Contents", ContentsInFiles ? null : contents, DbConnectors.DbCommandParameterType.Blob);
				command.AddParameter("UnitID", unitID.ToByteArray());
				command.ExecuteNonQuery();
			}
			WriteContentsFile(unitID, contents);
		}

		/// <summary>
		/// Because the unit ID is the primary key, the count is 0 or 1.
		/// </summary>
		public bool UnitExists(Guid unitID)
		{
			using var command = connector.CreateCommand();
			command.CommandText = $"SELECT COUNT(*) FROM {StorageConstants.UNIT_TABLE_NAME} WHERE {StorageConstants.UNIT_ID_COLUMN_NAME} = $UnitID;";
			command.AddParameter("UnitID", unitID.ToByteArray());
			return Convert.ToInt64(command.ExecuteScalar()) > 0;
		}

		public Option<Guid> GetRootUnitID()
		{
			// The root is the unit that is its own container (or has an empty container ID).
			using var command = connector.CreateCommand();
			command.CommandText = $"SELECT {StorageConstants.UNIT_ID_COLUMN_NAME} FROM {StorageConstants.UNIT_TABLE_NAME} " +
				$"WHERE {StorageConstants.CONTAINER_ID_COLUMN_NAME} = {StorageConstants.UNIT_ID_COLUMN_NAME} OR {StorageConstants.CONTAINER_ID_COLUMN_NAME} = $Empty " +
				$"OR {StorageConstants.CONTAINER_ID_COLUMN_NAME} IS NULL LIMIT 1;";
			command.AddParameter("Empty", Guid.Empty.ToByteArray());
			var value = command.ExecuteScalar();
			// With no matching row ExecuteScalar gives null, which becomes None; with several
			// matches LIMIT 1 returns the first one SQLite finds.
			return value is byte[] bytes ? Option.Some(new Guid(bytes)) : Option.None;
		}

		public int GetNumberOfUnits()
		{
			using var command = connector.CreateCommand();
			command.CommandText = $"SELECT COUNT(*) FROM {StorageConstants.UNIT_TABLE_NAME};";
			// COUNT(*) comes back as a 64-bit integer, which Convert.ToInt32 narrows to the int
			// this method returns.
			return Convert.ToInt32(command.ExecuteScalar());
		}

		public void LoadUnits(UnitQuery unitQuery, bool loadContents, Action<IMprUnitData> handleUnitData)
		{
			// Contents are selected from the database only when they are wanted and the file is
			// format 1; in format 2 Load reads them from files.
			var columns = COLUMNS + (loadContents && !ContentsInFiles ? ", " + StorageConstants.CONTENTS_COLUMN_NAME : "");
			switch (unitQuery)
			{
				case AllUnits:
					Load($"SELECT {columns} FROM {StorageConstants.UNIT_TABLE_NAME};", null, loadContents, handleUnitData);
					break;
				case ChildUnits childUnits:
					Load($"SELECT {columns} FROM {StorageConstants.UNIT_TABLE_NAME} WHERE {StorageConstants.CONTAINER_ID_COLUMN_NAME} = $ContainerID;",
						command => command.AddParameter("ContainerID", childUnits.ContainerID.ToByteArray()), loadContents, handleUnitData);
					break;
				case SelectedUnits selectedUnits:
					// One query runs per requested ID, so unknown IDs give no callback and a
					// repeated ID gives the same unit twice.
					foreach (var unitID in selectedUnits.UnitIDs)
					{
						Load($"SELECT {columns} FROM {StorageConstants.UNIT_TABLE_NAME} WHERE {StorageConstants.UNIT_ID_COLUMN_NAME} = $UnitID;",
							command => command.AddParameter("UnitID", unitID.ToByteArray()), loadContents, handleUnitData);
					}
					break;
				// Only the three query types above are supported; any other type throws.
				default:
					throw new ArgumentOutOfRangeException(nameof(unitQuery));
			}
		}

		public void DeleteUnit(Guid unitID)
		{
			using (var command = connector.CreateCommand())
			{
				command.CommandText = $"DELETE FROM {StorageConstants.UNIT_TABLE_NAME} WHERE {StorageConstants.UNIT_ID_COLUMN_NAME} = $UnitID;";
				command.AddParameter("UnitID", unitID.ToByteArray());
				command.ExecuteNonQuery();
			}
			// In format 2 the unit's contents file is deleted as well; a file that is already
			// missing is not an error.
			if (ContentsInFiles)
			{
				var path = MprV2UnitContentsUtil.GetUnitContentsFilePath(mprFilePath, unitID);
				if (File.Exists(path))
				{
					File.Delete(path);
				}
			}
		}

		// The transaction is held by the storage service that owns this repository.
		public void PrepareForAccess()
		{
		}

		public void FinalizeChanges()
		{
		}

		public void RollbackChanges()
		{
		}

		/// <summary>
		/// Releases nothing: the connector and its transaction belong to the service that created
		/// this repository.
		/// </summary>
		public void Dispose()
		{
		}

		/// <summary>
		/// Calls the handler for each row while the reader is still open, so units reach the caller
		/// one at a time rather than as a list.
		/// </summary>
		private void Load(string sql, Action<DbConnectors.IDbCommand> addParameters, bool loadContents, Action<IMprUnitData> handleUnitData)
		{
			using var command = connector.CreateCommand();
			command.CommandText = sql;
			addParameters?.Invoke(command);
			using var reader = command.ExecuteReader();
			while (reader.Read())
			{
				var unitID = new Guid((byte[])reader[StorageConstants.UNIT_ID_COLUMN_NAME]);
				var container = reader[StorageConstants.CONTAINER_ID_COLUMN_NAME] as byte[];
				var conflicts = reader[StorageConstants.CONTENTS_CONFLICTS_COLUMN_NAME] as string;
				byte[] contents = null;
				if (loadContents)
				{
					// In format 2 the contents come from the unit's file; ReadAllBytes throws if
					// that file is missing.
					contents = ContentsInFiles
						? File.ReadAllBytes(MprV2UnitContentsUtil.GetUnitContentsFilePath(mprFilePath, unitID))
						: reader[StorageConstants.CONTENTS_COLUMN_NAME] as byte[];
				}
				// NULL values are normalized: no container becomes Guid.Empty, no containment name
				// becomes "", and no conflicts become an empty sequence.
				handleUnitData(new MprUnitData(
					unitID,
					container != null ? new Guid(container) : Guid.Empty,
					reader[StorageConstants.CONTAINMENT_NAME_COLUMN_NAME] as string ?? "",
					(TreeConflictType)Convert.ToInt32(reader[StorageConstants.TREE_CONFLICT_COLUMN_NAME] is DBNull ? 0 : reader[StorageConstants.TREE_CONFLICT_COLUMN_NAME]),
					reader[StorageConstants.CONTENTS_HASH_COLUMN_NAME] as string,
					string.IsNullOrEmpty(conflicts) ? Enumerable.Empty<ContentsConflictItem>() : ContentsConflictItem.ConvertFromJson(conflicts).ToList(),
					contents));
			}
		}

		/// <summary>
		/// Does nothing in format 1; in format 2 it creates the folder when missing and overwrites
		/// the unit's file.
		/// </summary>
		private void WriteContentsFile(Guid unitID, byte[] contents)
		{
			if (!ContentsInFiles)
			{
				return;
			}
			var path = MprV2UnitContentsUtil.GetUnitContentsFilePath(mprFilePath, unitID);
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			// Null contents are written as an empty file, so a format 2 unit always has a file
			// after an insert or update.
			File.WriteAllBytes(path, contents ?? Array.Empty<byte>());
		}

		private sealed record MprUnitData(Guid UnitID, Guid ContainerID, string ContainmentName, TreeConflictType TreeConflict, string ContentsHash,
			IEnumerable<ContentsConflictItem> ContentsConflicts, byte[] Contents) : IMprUnitData;
	}

	/// <summary>
	/// The versions written into new files and the schema hash of the model types: a hash over the
	/// stored properties of every model type, so files written by another set of types are told apart.
	/// </summary>
	[Service]
	internal class MetadataStore : IMetadataStore
	{
		/// <summary>
		/// Must be called before the properties are read, which are null until then; the schema
		/// hash is computed once here.
		/// </summary>
		public void Init(string productVersion, string buildVersion, ITypeCache typeCache)
		{
			ProductVersion = productVersion;
			BuildVersion = buildVersion;
			TypeCache = typeCache;
			SchemaHash = ComputeSchemaHash(typeCache);
		}

		public ITypeCache TypeCache { get; private set; }

		public string ProductVersion { get; private set; }

		public string BuildVersion { get; private set; }

		public string SchemaHash { get; private set; }

		/// <summary>
		/// Sorting types and property names with ordinal comparison makes the hash independent of
		/// the order in which the type cache lists them.
		/// </summary>
		private static string ComputeSchemaHash(ITypeCache typeCache)
		{
			var builder = new StringBuilder();
			foreach (var type in typeCache.GetAllTypes().OrderBy(t => t.Type.FullName, StringComparer.Ordinal))
			{
				// Each type adds its full name, a colon, each saved property name followed by a
				// comma, and a semicolon; a type A.B with properties y and x gives "A.B:x,y,;".
				builder.Append(type.Type.FullName).Append(':');
				foreach (var name in type.GetProperties(StoragePropertyType.All, StorageMoment.Save).Select(p => p.Attribute.Name).OrderBy(n => n, StringComparer.Ordinal))
				{
					builder.Append(name).Append(',');
				}
				builder.Append(';');
			}
			using var sha = SHA256.Create();
			// SHA-256 gives 32 bytes, which Base64 turns into a 44-character string.
			return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(builder.ToString())));
		}
	}
}
