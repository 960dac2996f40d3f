/*
 * Stores the settings in a one-row table that is created on demand. The settings are serialized
 * with Json.NET, and Id 1 is the only key used. Load and SaveGlobalSettings each create the table
 * first, so either can be the first call on a new database.
 */
using Newtonsoft.Json;
using Zenranix.Modeler.Storage.DbConnectors;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Main
{
	/// <summary>
	/// Keeps the global settings as one JSON row in the GlobalSettings table of the settings file.
	/// </summary>
	[Service]
	internal class GlobalSettingsManager : IGlobalSettingsManager
	{
		private const string TABLE_NAME = "GlobalSettings";
		private const string SETTINGS_COLUMN_NAME = "Settings";

		public GlobalSettings Load(IDbConnector db)
		{
			EnsureTable(db);
			using (var command = db.CreateCommand())
			{
				command.CommandText = $"SELECT {SETTINGS_COLUMN_NAME} FROM {TABLE_NAME} WHERE Id = 1;";
				var json = command.ExecuteScalar() as string;
				// A missing row, an empty value or JSON that deserializes to null all produce
				// default settings instead of null.
				return string.IsNullOrEmpty(json) ? new GlobalSettings() : JsonConvert.DeserializeObject<GlobalSettings>(json) ?? new GlobalSettings();
			}
		}

		public void SaveGlobalSettings(IDbConnector db, GlobalSettings globalSettings)
		{
			EnsureTable(db);
			using (var command = db.CreateCommand())
			{
				// INSERT OR REPLACE on the fixed Id 1 overwrites the single row, so repeated saves
				// never add rows.
				command.CommandText = $"INSERT OR REPLACE INTO {TABLE_NAME} (Id, {SETTINGS_COLUMN_NAME}) VALUES (1, $Settings);";
				// The JSON is passed as a parameter rather than spliced into the SQL, so quotes in
				// setting values cannot break the statement.
				command.AddParameter("Settings", JsonConvert.SerializeObject(globalSettings));
				command.ExecuteNonQuery();
			}
		}

		private static void EnsureTable(IDbConnector db)
		{
			using (var command = db.CreateCommand())
			{
				// IF NOT EXISTS makes this idempotent, so it can run before every load and save.
				command.CommandText = $"CREATE TABLE IF NOT EXISTS {TABLE_NAME} (Id INTEGER PRIMARY KEY, {SETTINGS_COLUMN_NAME} TEXT NOT NULL);";
				command.ExecuteNonQuery();
			}
		}
	}
}
