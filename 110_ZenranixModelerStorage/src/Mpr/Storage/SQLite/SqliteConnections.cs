using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Zenranix.Modeler.Storage.DbConnectors;

namespace Zenranix.Modeler.Storage.Mpr.Storage
{
	/// <summary>
	/// Opens the SQLite files of the storage (the .mpr file and its journals).
	/// </summary>
	internal static class SQLiteConnector
	{
		/// <summary>
		/// Opens a connection to the file; with forceNewDatabase a file already at that path is
		/// replaced by an empty database. The folder of the file is created when missing.
		/// </summary>
		public static SqliteConnection OpenConnection(string filePath, bool forceNewDatabase = false)
		{
			if (forceNewDatabase && File.Exists(filePath))
			{
				File.Delete(filePath);
			}

			var directory = Path.GetDirectoryName(Path.GetFullPath(filePath));
			if (!string.IsNullOrEmpty(directory))
			{
				Directory.CreateDirectory(directory);
			}

			var connection = new SqliteConnection(new SqliteConnectionStringBuilder
			{
				DataSource = filePath,
				Pooling = false,
				Mode = forceNewDatabase ? SqliteOpenMode.ReadWriteCreate : SqliteOpenMode.ReadWrite
			}.ToString());
			connection.Open();
			return connection;
		}
	}

	/// <summary>
	/// The storage's IDbConnector over one open SQLite connection. Commands join the transaction
	/// that is current on the connector, if any.
	/// </summary>
	internal sealed class DbConnector : IDbConnector
	{
		private readonly SqliteConnection connection;

		public DbConnector(SqliteConnection connection)
		{
			this.connection = connection;
		}

		public SqliteTransaction Transaction { get; set; }

		public Zenranix.Modeler.Storage.DbConnectors.IDbCommand CreateCommand()
		{
			var command = connection.CreateCommand();
			command.Transaction = Transaction;
			return new DbCommand(command);
		}

		public void Dispose()
		{
			// The connection belongs to whoever opened it.
		}
	}

	/// <summary>
	/// A command of DbConnector. Parameters are named as in the SQL text, where they start with '$'.
	/// </summary>
	internal sealed class DbCommand : Zenranix.Modeler.Storage.DbConnectors.IDbCommand
	{
		private readonly SqliteCommand command;

		public DbCommand(SqliteCommand command)
		{
			this.command = command;
		}

		public string CommandText
		{
			get => command.CommandText;
			set => command.CommandText = value;
		}

		public int CommandTimeout
		{
			get => command.CommandTimeout;
			set => command.CommandTimeout = value;
		}

		public void AddParameter(string key, object value, DbCommandParameterType? parameterType = null)
		{
			var name = key.StartsWith("$") || key.StartsWith("@") || key.StartsWith(":") ? key : "$" + key;
			var parameter = command.CreateParameter();
			parameter.ParameterName = name;
			parameter.Value = value ?? DBNull.Value;
			if (parameterType.HasValue)
			{
				parameter.SqliteType = parameterType.Value switch
				{
					DbCommandParameterType.Integer => SqliteType.Integer,
					DbCommandParameterType.Real => SqliteType.Real,
					DbCommandParameterType.Blob => SqliteType.Blob,
					_ => SqliteType.Text
				};
			}
			command.Parameters.Add(parameter);
		}

		public System.Data.IDataReader ExecuteReader() => command.ExecuteReader();

		public object ExecuteScalar() => command.ExecuteScalar();

		public void ExecuteNonQuery() => command.ExecuteNonQuery();

		public void Dispose() => command.Dispose();
	}

	/// <summary>
	/// Where an MPR of format version 2 keeps the contents of its units: the folder beside the .mpr
	/// file, one file per unit.
	/// </summary>
	internal static class MprV2UnitContentsUtil
	{
		public static string GetUnitContentsDirectory(string mprFilePath) =>
			Path.Combine(Path.GetDirectoryName(Path.GetFullPath(mprFilePath)) ?? "", StorageConstants.UNIT_CONTENTS_DIRECTORY);

		public static string GetMprNameFilePath(string mprFilePath) =>
			Path.Combine(GetUnitContentsDirectory(mprFilePath), StorageConstants.MPR_NAME_FILE_NAME);

		public static string GetUnitContentsFilePath(string mprFilePath, Guid unitID) =>
			Path.Combine(GetUnitContentsDirectory(mprFilePath), unitID.ToString("D") + StorageConstants.UNIT_CONTENTS_FILE_EXTENSION);
	}
}
