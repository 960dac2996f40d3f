/*
 * Persists the modeler's settings as JSON text in a SQLite file under the user's local application
 * data folder, with one row per modeler version. The first read of Settings loads the file once.
 * It recreates the file if its table cannot be queried, copies the newest earlier version's row
 * forward when the current version has none, and then reads that row into a ModelerSettings
 * object. SaveSettings drops settings for project files that no longer exist, writes the JSON back
 * to the current version's row and then raises SettingsSaved. Load and save failures are logged
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.DbConnectors;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Main
{
    [Service(typeof(IModelerSettingsManager))]
    public class ModelerSettingsManager : IModelerSettingsManager
    {
        private const string PRODUCT_NAME = "Zenranix";
        private const string SETTINGS_FILE_NAME = "Settings.sqlite";
        /// <summary>
        /// CreateSettingsFile makes Version the text primary key, so each modeler version has at
        /// most one row in this table.
        /// </summary>
        private const string SETTINGS_TABLE_NAME = "ModelerSettings";
        private const string VERSION_COLUMN_NAME = "Version";
        private const string SETTINGS_COLUMN_NAME = "Settings";

        private readonly IFileSystem fileSystem;
        /// <summary>
        /// ExecutionAndPublication makes LoadSettings run at most once, even if several threads
        /// read Settings at the same time; errors during the database work are caught inside
        /// LoadSettings, so they never reach the Lazy.
        /// </summary>
        private readonly Lazy<ModelerSettings> lazySettings;

        /// <summary>
        /// This is the row key for this build. It comes from the compiled version constant through
        /// GetRealDisplayVersion, not from the version text, so a version impersonated through
        /// ModelerVersion.SetVersionText does not switch settings rows.
        /// </summary>
        private static string ModelerVersionForSettings => ModelerVersion.GetRealDisplayVersion();

        internal static string SettingsFilePath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), PRODUCT_NAME, SETTINGS_FILE_NAME);
        private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

        public ModelerSettingsManager(IFileSystem fileSystem)
        {
            this.fileSystem = fileSystem;
            lazySettings = new Lazy<ModelerSettings>(LoadSettings, LazyThreadSafetyMode.ExecutionAndPublication);

            LoggerUtil.Debug(logger, $"Using Zenranix Studio Pro settings file: '{SettingsFilePath}'.");
        }

        /// <summary>
        /// Reading this forces the one-time load, and SaveSettings reads it too, so saving before
        /// any read loads first.
        /// </summary>
        public ModelerSettings Settings => lazySettings.Value;

        public event Action SettingsSaved;

        /// <summary>
        /// Starts from a freshly constructed ModelerSettings and returns it even when loading
        /// throws, so callers get whatever state the object holds at that point; if nothing was
        /// read, that is the constructor's state.
        /// </summary>
        private ModelerSettings LoadSettings()
        {
            var settings = new ModelerSettings(fileSystem);

            try
            {
                DoLoad(settings);
            }
            catch (Exception ex)
            {
                LoggerUtil.ErrorException(logger, "Failed to load settings. Using default settings.", ex);
            }

            return settings;
        }

        private void DoLoad(ModelerSettings settings)
        {
            // A missing file, or one whose table cannot be queried, is replaced by an empty file
            // with a new table; RetrieveVersions then finds no rows, and UpgradeSettings falls
            // back to defaults.
            if (!IsSettingsFileOK())
            {
                LoggerUtil.Info(logger, "Settings file not OK. Creating anew.");
                CreateSettingsFile();
            }

            SQLiteConnector.Do(SettingsFilePath, true, db =>
            {
                var versions = RetrieveVersions(db);

                // Makes sure a row for the current version exists before it is read, so the read
                // below gets either the copied JSON or the default JSON.
                if (!versions.Contains(ModelerVersionForSettings))
                {
                    UpgradeSettings(db, versions, settings);
                }

                string jsonSettings = RetrieveJsonSettings(db, ModelerVersionForSettings);
                settings.LoadFromJson(jsonSettings);
            });
        }

        public void SaveSettings()
        {
            try
            {
                // Reading Settings here triggers the lazy load if it has not happened yet.
                RemoveNonExistingProjects(Settings);
                DoSave(Settings);
            }
            catch (Exception ex)
            {
                LoggerUtil.ErrorException(logger, "Failed to save settings.", ex);
            }

            // This is outside the try block, so subscribers are notified even when saving failed
            // and was only logged.
            SettingsSaved?.Invoke();
        }

        private static void DoSave(ModelerSettings settings)
        {
            // Only updates the current version's row, which is created during loading; if that row
            // is absent, the statement changes no rows.
            SQLiteConnector.Do(SettingsFilePath, true, db =>
            {
                const string sql = "UPDATE " + SETTINGS_TABLE_NAME + " SET " + SETTINGS_COLUMN_NAME + " = ? "
                                   + "WHERE " + VERSION_COLUMN_NAME + " = ?;";

                db.ExecuteNonQuery(sql, settings.SaveToJson(), ModelerVersionForSettings);
            });
        }

        private static void RemoveNonExistingProjects(ModelerSettings settings)
        {
            // ToList takes a snapshot, so removals made inside the loop do not affect the sequence
            // being enumerated.
            foreach (string projectFilePath in settings.KnownProjectFilePaths.ToList())
            {
                if (!File.Exists(projectFilePath))
                {
                    settings.RemoveProjectSpecificSettings(projectFilePath);
                }
            }
        }

        private static string RetrieveJsonSettings(IDbConnector db, string version)
        {
            string? jsonSettings;

            const string sql = "SELECT " + SETTINGS_COLUMN_NAME + " FROM " + SETTINGS_TABLE_NAME
                               + " WHERE " + VERSION_COLUMN_NAME + " = ?;";

            // Arguments bind to the ? placeholders in order; the first column of the row read
            // holds the JSON.
            using (var dataReader = db.ExecuteReader(sql, version))
            {
                dataReader.Read();
                jsonSettings = dataReader.GetString(0);
            }

            return jsonSettings;
        }

        private static void UpgradeSettings(IDbConnector db, List<string> versions, ModelerSettings settings)
        {
            // Sorting first puts the stored versions in the order CompareVersions defines, which
            // the TakeWhile below relies on.
            versions.Sort(CompareVersions);

            // Keeps the sorted prefix of versions older than the current one and takes its last
            // entry, the newest earlier version. With stored versions ordered A < B < current < C,
            // TakeWhile keeps A and B and stops at C, so the copy comes from B; C is never used.
            string? sourceVersion = versions.TakeWhile(v => CompareVersions(v, ModelerVersionForSettings) < 0).LastOrDefault();
            string jsonSettings;

            // With no earlier row, for example on a freshly created file or when every stored
            // version is newer, the default settings object is serialized as the starting row.
            if (sourceVersion == null)
            {
                LoggerUtil.Info(logger, "Using default settings because no earlier version was found.");
                jsonSettings = settings.SaveToJson();
            }
            else
            {
                LoggerUtil.Info(logger, $"Upgrading settings from version '{sourceVersion}'.");
                jsonSettings = RetrieveJsonSettings(db, sourceVersion);
            }

            const string sql = "INSERT INTO " + SETTINGS_TABLE_NAME
                               + " (" + VERSION_COLUMN_NAME + ", " + SETTINGS_COLUMN_NAME + ")"
                               + " VALUES (?, ?);";

            // Runs only when RetrieveVersions did not list the current version, so this insert
            // does not collide with the primary key.
            db.ExecuteNonQuery(sql, ModelerVersionForSettings, jsonSettings);
        }

        /// <summary>
        /// Orders version strings by the parts VersionUtil extracts; it is used both to sort the
        /// stored versions and to compare each one with the current version.
        /// </summary>
        private static int CompareVersions(string versionA, string versionB)
        {
            var partsA = VersionUtil.GetParts(versionA);
            var partsB = VersionUtil.GetParts(versionB);
            return VersionUtil.CompareParts(partsA, partsB);
        }

        private static List<string> RetrieveVersions(IDbConnector db)
        {
            var versions = new List<string>();

            // Version is the primary key, so the returned list has no duplicates.
            using (DbDataReader dataReader = db.ExecuteReader("SELECT " + VERSION_COLUMN_NAME + " FROM " + SETTINGS_TABLE_NAME + ";"))
            {
                while (dataReader.Read())
                {
                    versions.Add(dataReader.GetString(0));
                }
            }

            return versions;
        }

        /// <summary>
        /// Counts the file as OK only if it exists and a query naming the table and both columns
        /// runs without any exception; a missing table or column, or a file that is not a SQLite
        /// database, makes the connector throw and gives false.
        /// </summary>
        private bool IsSettingsFileOK()
        {
            if (!fileSystem.FileExists(SettingsFilePath))
            {
                return false;
            }

            const string selectQuery = "SELECT " + VERSION_COLUMN_NAME + ", " + SETTINGS_COLUMN_NAME +
                                       " FROM " + SETTINGS_TABLE_NAME + ";";

            try
            {
                SQLiteConnector.Do(SettingsFilePath, true, db =>
                {
                    db.ExecuteNonQuery(selectQuery);
                });

                return true;
            }
            catch
            {
                return false;
            }
        }

        private void CreateSettingsFile()
        {
            // The old file is copied to a .bak path first. A failed copy is only logged, and the
            // file is deleted either way before the new one is created.
            if (fileSystem.FileExists(SettingsFilePath))
            {
                try
                {
                    fileSystem.CopyFile(SettingsFilePath, SettingsFilePath + ".bak");
                }
                catch (Exception ex)
                {
                    LoggerUtil.ErrorException(logger, "Could not backup settings file.", ex);
                }

                fileSystem.DeleteFile(SettingsFilePath);
            }

            // Makes sure the product folder under local application data exists before the empty
            // file is created inside it.
            fileSystem.CreateDirectory(Path.GetDirectoryName(SettingsFilePath).ThrowIfNull());
            fileSystem.CreateEmptyFile(SettingsFilePath);

            const string createSettingsTableSql =
                "CREATE TABLE " + SETTINGS_TABLE_NAME + " (" + VERSION_COLUMN_NAME + " TEXT PRIMARY KEY NOT NULL, " + SETTINGS_COLUMN_NAME + " TEXT NOT NULL);";

            SQLiteConnector.Do(SettingsFilePath, true, db =>
            {
                db.ExecuteNonQuery(createSettingsTableSql);
            });
        }
    }
}
