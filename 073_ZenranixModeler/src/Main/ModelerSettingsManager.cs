/*
 * Stores modeler settings in a SQLite file under local application data, with one row per modeler
 * version holding the settings as JSON. Settings and global settings are loaded lazily on first
 * access, and only one thread runs each loader. Loading first recreates the file if it cannot be
 * queried. It then loads the current version's row, or copies the closest lower version's settings
 * into a new row for this version. Saving removes projects whose files are gone, updates the
 * current version's row, writes global settings and then raises SettingsSaved even if an earlier
 * step failed. Static helpers read the UI culture and theme straight from the file, before any
 * instance exists.
 */
namespace Zenranix.Modeler.Main;

using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Storage.DbConnectors;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Security;
using Zenranix.Modeler.Utility.Versioning;
using IDbCommand = Zenranix.Modeler.Storage.DbConnectors.IDbCommand;

[Service]
class ModelerSettingsManager : IModelerSettingsManager
{
    const string PRODUCT_NAME = "Zenranix";
    /// <summary>
    /// SettingsFilePath combines LocalApplicationData, PRODUCT_NAME and this name into the full
    /// path of the database.
    /// </summary>
    const string SETTINGS_FILE_NAME = "Settings.sqlite";
    const string SETTINGS_TABLE_NAME = "ModelerSettings";
    const string VERSION_COLUMN_NAME = "Version";
    const string SETTINGS_COLUMN_NAME = "Settings";

    static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    readonly IFileSystem fileSystem;
    readonly IDataProtector dataProtector;
    readonly IJdkLocationService jdkLocationService;
    readonly IGradleLocationService gradleLocationService;
    readonly IGlobalSettingsManager globalSettingsManager;
    readonly Lazy<ModelerSettings> lazySettings;
    readonly Lazy<GlobalSettings> lazyGlobalSettings;

    public event Action SettingsSaved;

    /// <summary>
    /// Each table row is keyed by this string, so the presence of a row for it decides between the
    /// plain load path and the upgrade path.
    /// </summary>
    static string ModelerVersionForSettings => Utility.Versioning.ModelerVersion.GetRealVersion();
    internal static string SettingsFilePath => Path.Combine(LocalAppDataFolder, PRODUCT_NAME, SETTINGS_FILE_NAME);
    /// <summary>
    /// DoNotVerify returns the path even when the folder does not exist yet, and CreateSettingsFile
    /// creates the directory when it needs it.
    /// </summary>
    static string LocalAppDataFolder => Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify);

    public ModelerSettingsManager(IFileSystem fileSystem, IDataProtector dataProtector, IJdkLocationService jdkLocationService, IGradleLocationService gradleLocationService, IGlobalSettingsManager globalSettingsManager)
    {
        this.fileSystem = fileSystem;
        this.dataProtector = dataProtector;
        this.jdkLocationService = jdkLocationService;
        this.gradleLocationService = gradleLocationService;
        this.globalSettingsManager = globalSettingsManager;
        // ExecutionAndPublication makes concurrent first readers wait for a single run of
        // LoadSettings instead of each loading and possibly creating the file.
        this.lazySettings = new Lazy<ModelerSettings>(LoadSettings, LazyThreadSafetyMode.ExecutionAndPublication);
        this.lazyGlobalSettings = new Lazy<GlobalSettings>(LoadGlobalSettings, LazyThreadSafetyMode.ExecutionAndPublication);

        logger.Debug($"Using Zenranix Studio Pro settings file: '{SettingsFilePath}'.");
    }

    /// <summary>
    /// The first read runs LoadSettings, which can create the settings file or insert an upgraded
    /// row.
    /// </summary>
    public ModelerSettings Settings => lazySettings.Value;
    public GlobalSettings GlobalSettings => lazyGlobalSettings.Value;

    /// <summary>
    /// Reads UILanguageCode from the current version's JSON with SQLite json_extract. A missing
    /// row, a missing or empty value, or an unsupported code falls back to GetFallbackUICulture.
    /// Only FileNotFoundException is handled here, and any other database error reaches the caller.
    /// </summary>
    public static CultureInfo GetUICultureInfo()
    {
        try
        {
            return SQLiteConnector.Do(SettingsFilePath, readOnly: false, db =>
            {
                using (IDbCommand command = db.CreateCommand())
                {
                    command.CommandText = $"SELECT json_extract(Settings, '$.UILanguageCode')\r\n                   FROM {SETTINGS_TABLE_NAME}\r\n                   WHERE {VERSION_COLUMN_NAME} = $Version;";
                    command.AddParameter(VERSION_COLUMN_NAME, ModelerVersionForSettings);
                    object? langueCodeResult = command.ExecuteScalar();
                    // ExecuteScalar yields DBNull when a row exists but json_extract finds no
                    // value, and null when no row matches the version.
                    if (langueCodeResult is DBNull)
                    {
                        return GetFallbackUICulture();
                    }

                    return langueCodeResult switch
                    {
                        null => GetFallbackUICulture(),
                        {} setting when string.IsNullOrEmpty(setting.ToString()) => GetFallbackUICulture(),
                        {} setting => GetSupportedCulture(setting.ToString()!) ?? GetFallbackUICulture()
                    };
                }
            });
        }
        catch (FileNotFoundException e)
        {
            logger.Debug($"Settings file '{SettingsFilePath}' could not be found.", e);
            return GetFallbackUICulture();
        }
    }

    /// <summary>
    /// Returns null when no supported culture has a matching IETF tag.
    /// </summary>
    [CanBeNull]
    static CultureInfo? GetSupportedCulture(string languageCode) => Localizations.SupportedCultures.FirstOrDefault(culture => culture.IetfLanguageTag.Equals(languageCode, StringComparison.InvariantCultureIgnoreCase));

    static CultureInfo GetFallbackUICulture()
    {
        Option<string?> setupLanguageCode = ModelerSetupSettings.GetSetupLanguageCode();
        // GetSetupLanguageCode only yields codes that pass the same case-insensitive check, so
        // this lookup finds a culture. Without a setup language, DefaultCulture is used.
        return !setupLanguageCode.HasValue ? Localizations.DefaultCulture : GetSupportedCulture(setupLanguageCode.Value!);
    }

    /// <summary>
    /// Any failure is logged and an empty array is returned, so callers never see an exception from
    /// this method.
    /// </summary>
    public IEnumerable<(string version, ModelerSettings settings)> RetrieveAllSettings()
    {
        try
        {
            return DoRetrieveAllSettings();
        }
        catch (Exception e)
        {
            logger.ErrorException("Failed to retrieve all settings.", e);
        }
        return Array.Empty<(string, ModelerSettings)>();
    }

#nullable enable
    /// <summary>
    /// Retrieves the saved ThemeName for this version or otherwise the latest earlier version available.
    /// This is to get the theme to use for a dialog, that is displayed BEFORE the app startup took place.
    /// </summary>
    public static Theme? GetThemeName()
    {
        // On macOS no theme is read and callers get null.
        if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.OSX))
            return null;

        try
        {
            Version version = ModelerVersion.GetNumericVersion();
            // The query picks the row whose Version equals the display version or whose
            // major.minor is lower, and takes the highest major and minor. For "10.4.1", Major is
            // 10 and Minor is 4. With a running 10.6, stored rows 10.4.1 and 9.24.0 both qualify,
            // and 10.4.1 is chosen.
            return SQLiteConnector.Do<Theme?>(SettingsFilePath, readOnly: false, db =>
            {
                using (IDbCommand command = db.CreateCommand())
                {
                    command.CommandText = $"SELECT json_extract(Settings, '$.{nameof(ModelerSettings.ThemeName)}'),\r\n                        CAST(SUBSTR(Version, 1, INSTR(Version, '.')-1) AS INTEGER) AS Major,\r\n                        CAST(SUBSTR(SUBSTR(Version, INSTR(Version, '.')+1), 1, INSTR(SUBSTR(Version, INSTR(Version, '.')+1), '.')-1) AS INTEGER) AS Minor\r\n                    FROM {SETTINGS_TABLE_NAME}\r\n                    WHERE Version = $DisplayVersion OR Major < $Major OR (Major = $Major AND Minor < $Minor)\r\n                    ORDER BY Major DESC, Minor DESC\r\n                    LIMIT 1;";
                    command.AddParameter("DisplayVersion", Utility.Versioning.ModelerVersion.GetVersion());
                    command.AddParameter("Major", version.Major);
                    command.AddParameter("Minor", version.Minor);

                    // ExecuteScalar returns only the first column of the first row, which is the
                    // extracted theme value, not the computed Major and Minor.
                    object? result = command.ExecuteScalar();
                    return result switch
                    {
                        DBNull => null,
                        null => null,
                        _ => (Theme)Convert.ToInt32(result)
                    };
                }
            });
        }
        catch (FileNotFoundException e)
        {
            logger.Debug($"Settings file '{SettingsFilePath}' could not be found.", e);
            return null;
        }
    }
#nullable restore

    ModelerSettings LoadSettings()
    {
        // The same manager instance is passed into the settings object, together with the services
        // it needs.
        ModelerSettings settings = new ModelerSettings(fileSystem, this, dataProtector, jdkLocationService, gradleLocationService);

        // This check runs before DoLoad because DoLoad creates the file. A first-time user
        // therefore gets the new-user defaults, which any stored JSON loaded afterwards would
        // overwrite.
        if (!fileSystem.FileExists(SettingsFilePath))
            settings.SetDefaultsForNewUsers();

        try
        {
            DoLoad(settings);
        }
        catch (Exception e)
        {
            // On failure the settings object is returned in whatever state loading reached,
            // starting from its defaults.
            logger.ErrorException("Failed to load settings. Using default settings.", e);
        }

        return settings;
    }

    GlobalSettings LoadGlobalSettings()
    {
        // This default instance is returned if opening or reading the database throws.
        var globalSettings = new GlobalSettings();
        try
        {
            SQLiteConnector.Do(SettingsFilePath, readOnly: true, db =>
            {
                globalSettings = globalSettingsManager.Load(db);
                globalSettingsManager.SaveGlobalSettings(db, globalSettings); // save in case newer global settings were added
            });
        }
        catch (Exception e)
        {
            logger.ErrorException("Failed to load global settings. Using default settings.", e);
        }

        return globalSettings;
    }

    /// <summary>
    /// Recreates the file first if it cannot be queried, then loads or upgrades within a single
    /// connection.
    /// </summary>
    void DoLoad(ModelerSettings settings)
    {
        if (!IsSettingsFileOk())
        {
            logger.Info($"Settings file not OK. Creating anew.");
            CreateSettingsFile();
        }
        SQLiteConnector.Do(SettingsFilePath, readOnly: true, db =>
        {
            List<string> versions = RetrieveVersions(db);
            // Membership is an exact string match against the current version key.
            if (!versions.Contains(ModelerVersionForSettings))
            {
                // there are no settings associated with the modeler version that is currently running,
                // so find the settings of the highest version that is lower than the modeler version
                UpgradeAndLoadSettings(db, versions, settings);
            }
            else
            {
                string? jsonSettings = RetrieveJsonSettings(db, ModelerVersionForSettings);
                settings.LoadFromJson(jsonSettings);
            }
        });
    }

    IEnumerable<(string Version, ModelerSettings Settings)> DoRetrieveAllSettings()
    {
        return SQLiteConnector.Do(SettingsFilePath, readOnly: true, db =>
        {
            // Reverses the order in which the table returned the versions. The query has no ORDER
            // BY clause.
            IEnumerable<string> versions = Enumerable.Reverse(RetrieveVersions(db));
            return ReadSettings(db, versions);
        });
    }

    /// <summary>
    /// Each version gets its own settings object. A version whose JSON cannot be read or parsed is
    /// logged and skipped, so the result can hold fewer entries than versions. All reads finish
    /// inside the caller's SQLiteConnector.Do callback because a full list is built.
    /// </summary>
    IEnumerable<(string Version, ModelerSettings Settings)> ReadSettings(IDbConnector db, IEnumerable<string> versions)
    {
        var list = new List<(string Version, ModelerSettings Settings)>();
        foreach (string version in versions)
        {
            ModelerSettings settings = new ModelerSettings(fileSystem, this, dataProtector, jdkLocationService, gradleLocationService);
            try
            {
                string? jsonSettings = RetrieveJsonSettings(db, version);
                settings.LoadFromJson(jsonSettings);
                list.Add((version, settings));
            }
            catch (Exception e)
            {
                logger.Info($"{nameof(ModelerSettings)} for version {version} could not be read. Skipping.", e);
            }
        }

        return list;
    }

    /// <summary>
    /// Steps run in order: prune missing projects, write the current version's row, then write
    /// global settings. An exception stops the remaining steps and is logged, yet SettingsSaved is
    /// still raised.
    /// </summary>
    public void SaveSettings()
    {
        try
        {
            RemoveNonExistingProjects(this.Settings);
            this.Save(ModelerVersionForSettings, this.Settings);
            this.DoSaveGlobalSettings();
        }
        catch (Exception e)
        {
            logger.ErrorException("Failed to save settings.", e);
        }

        SettingsSaved?.Invoke();
    }

    /// <summary>
    /// Only updates an existing row. If no row has this version, the statement changes nothing and
    /// nothing is written.
    /// </summary>
    public void Save(string version, ModelerSettings settings)
    {
        SQLiteConnector.Do(SettingsFilePath, readOnly: true, db =>
        {
            using (IDbCommand command = db.CreateCommand())
            {
                command.CommandText = $"UPDATE {SETTINGS_TABLE_NAME}\r\n                    SET {SETTINGS_COLUMN_NAME} = $Settings\r\n                    WHERE {VERSION_COLUMN_NAME} = $Version;";
                command.AddParameter(SETTINGS_COLUMN_NAME, settings.SaveToJson());
                command.AddParameter(VERSION_COLUMN_NAME, version);
                command.ExecuteNonQuery();
            }
        });
    }

    void DoSaveGlobalSettings()
    {
        // Loaded before the transaction opens: the load opens a connection of its own.
        var globalSettings = this.GlobalSettings;
        SQLiteConnector.Do(SettingsFilePath, readOnly: true, db =>
        {
            globalSettingsManager.SaveGlobalSettings(db, globalSettings);
        });
    }

    void RemoveNonExistingProjects(ModelerSettings settings)
    {
        // ToList takes a snapshot before removal, so removing settings does not alter the
        // collection being enumerated.
        foreach (string projectFilePath in settings.KnownProjectFilePaths.ToList().Where(projectFilePath => !fileSystem.FileExists(projectFilePath)))
            settings.RemoveProjectSpecificSettings(projectFilePath);
    }

    /// <summary>
    /// Version is the primary key, so at most one row matches, and the first row read is that row.
    /// </summary>
    static string? RetrieveJsonSettings(IDbConnector db, string version)
    {
        using (IDbCommand command = db.CreateCommand())
        {
            command.CommandText = $"SELECT {SETTINGS_COLUMN_NAME}\r\n                FROM {SETTINGS_TABLE_NAME}\r\n                WHERE {VERSION_COLUMN_NAME} = $Version;";
            command.AddParameter(VERSION_COLUMN_NAME, version);

            using (IDataReader dataReader = command.ExecuteReader())
            {
                dataReader.Read();
                return dataReader.GetString(0);
            }
        }
    }

    /// <summary>
    /// Sorts with CompareVersions, which uses VersionUtil parts and not plain string order, and
    /// sorts the caller's list in place. If the sort places 9.24.0 and 10.2.0 below a running
    /// 10.6.0 and 10.8.0 above it, TakeWhile yields 9.24.0 and 10.2.0, and LastOrDefault picks
    /// 10.2.0. With no lower version the result is null and the defaults stay in place.
    /// </summary>
    static void UpgradeAndLoadSettings(IDbConnector db, List<string> versions, ModelerSettings settings)
    {
        versions.Sort(CompareVersions);
        // TakeWhile depends on the sort above: it stops at the first version that is not lower
        // than the running one.
        string? lastSmallerVersion = versions.TakeWhile(v => CompareVersions(v, ModelerVersionForSettings) < 0).LastOrDefault();

        if (lastSmallerVersion != null)
        {
            logger.Info($"Upgrading settings from version '{lastSmallerVersion}'.");

            string? jsonSettings = RetrieveJsonSettings(db, lastSmallerVersion);
            settings.LoadFromJson(jsonSettings);
        }
        else
        {
            logger.Info("Using default settings because no earlier version was found.");
        }

        if (System.Runtime.InteropServices.RuntimeInformation.IsOSPlatform(System.Runtime.InteropServices.OSPlatform.Windows))
        {
            // Overrule the UI Language only for Windows OS
            // Mac OS wil use the Language configured in .app bundle for the localizations to avoid two different languages within the app.
            Option<string?> setupLanguageCode = ModelerSetupSettings.GetSetupLanguageCode();
            if (setupLanguageCode.HasValue)
            {
                settings.UILanguageCode = setupLanguageCode.Value;
            }
        }

        // An unsupported language, whether copied from an older version or taken from setup, is
        // replaced by the default culture's tag.
        if (GetSupportedCulture(settings.UILanguageCode) == null)
        {
            settings.UILanguageCode = Localizations.DefaultCulture.IetfLanguageTag;
        }

        // The current version's row is inserted here, so later loads take the direct path and
        // Save's UPDATE finds a row to change. This path only runs when no such row exists, so the
        // primary key is not violated.
        string? settingsJson = settings.SaveToJson();
        using (IDbCommand insertCommand = db.CreateCommand())
        {
            insertCommand.CommandText = $"INSERT INTO {SETTINGS_TABLE_NAME}\r\n                    (\r\n                    {VERSION_COLUMN_NAME},\r\n                    {SETTINGS_COLUMN_NAME}\r\n                    )\r\n                    VALUES\r\n                    (\r\n                    $Version,\r\n                    $Settings\r\n                    );";
            insertCommand.AddParameter(VERSION_COLUMN_NAME, ModelerVersionForSettings);
            insertCommand.AddParameter(SETTINGS_COLUMN_NAME, settingsJson!);
            insertCommand.ExecuteNonQuery();
        }
    }

    static int CompareVersions(string versionA, string versionB)
    {
        return Utility.Versioning.VersionUtil.CompareParts(Utility.Versioning.VersionUtil.GetParts(versionA), Utility.Versioning.VersionUtil.GetParts(versionB));
    }

    /// <summary>
    /// Returns every stored version in the order the table yields them, without sorting.
    /// </summary>
    static List<string> RetrieveVersions(IDbConnector db)
    {
        var list = new List<string>();
        using (IDbCommand command = db.CreateCommand())
        {
            command.CommandText = $"SELECT {VERSION_COLUMN_NAME} FROM {SETTINGS_TABLE_NAME};";

            using (IDataReader dataReader = command.ExecuteReader())
            {
                while (dataReader.Read())
                    list.Add(dataReader.GetString(0));

                return list;
            }
        }
    }

    /// <summary>
    /// A missing file counts as not OK. Otherwise any exception from selecting both columns, such
    /// as a missing table or column, or a file that is not a database, also counts as not OK.
    /// </summary>
    bool IsSettingsFileOk()
    {
        if (!fileSystem.FileExists(SettingsFilePath))
        {
            return false;
        }

        try
        {
            SQLiteConnector.Do(SettingsFilePath, readOnly: true, db =>
            {
                using (IDbCommand command = db.CreateCommand())
                {
                    command.CommandText = $"SELECT {VERSION_COLUMN_NAME}, {SETTINGS_COLUMN_NAME} FROM {SETTINGS_TABLE_NAME};";
                    // ExecuteNonQuery is enough here: the statement only has to prepare and run
                    // without error, and its rows are ignored.
                    command.ExecuteNonQuery();
                }
            });
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// An existing file is copied to a ".bak" file before it is deleted. A failed copy is logged,
    /// and the delete still happens.
    /// </summary>
    void CreateSettingsFile()
    {
        if (fileSystem.FileExists(SettingsFilePath))
        {
            try
            {
                fileSystem.CopyFile(SettingsFilePath, SettingsFilePath + ".bak");
            }
            catch (Exception e)
            {
                logger.ErrorException("Could not backup settings file.", e);
            }

            fileSystem.DeleteFile(SettingsFilePath);
        }

        // ThrowIfNull fails fast when the path has no parent directory.
        fileSystem.CreateDirectory(Path.GetDirectoryName(SettingsFilePath).ThrowIfNull());
        fileSystem.CreateEmptyFile(SettingsFilePath);

        SQLiteConnector.Do(SettingsFilePath, readOnly: true, db =>
        {
            using (IDbCommand command = db.CreateCommand())
            {
                // Version is the TEXT primary key, so the table holds at most one settings row per
                // version.
                command.CommandText = $"CREATE TABLE ModelerSettings ({VERSION_COLUMN_NAME} TEXT PRIMARY KEY NOT NULL, Settings TEXT NOT NULL);";
                command.ExecuteNonQuery();
            }
        });
    }
}
