/*
 * Loads and saves the Best Practice Recommender inspection history for the current project. The
 * file name comes from hashing the project's file path, and with no project open the hash of an
 * empty string is used. Load returns a new default history when no file exists, and rethrows read
 * or parse errors after logging them. Save stamps the serialization version, ensures the folder
 * exists and writes indented camelCase JSON. It logs failures instead of throwing.
 */
using System;
using System.IO;
using Zenranix.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence.Utils;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.History;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence;

/// <summary>
/// Caches inspection history as JSON under LocalApplicationData/Zenranix/oblevio-cache. There is
/// one file per project, named after the MD5 hash of its file path.
/// </summary>
[Service]
public class InspectionHistoryPersistence : IInspectionHistoryPersistence
{
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    private static readonly JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
    {
        Formatting = Formatting.Indented,
        ContractResolver = new CamelCasePropertyNamesContractResolver()
    };

    private string SETTINGS_FILE_NAME(string hashOfMprLocation) => hashOfMprLocation + ".oblevio-cache.json";
    private readonly IProjectManager projectManager;
    private readonly IFileSystem fileSystem;

    public InspectionHistoryPersistence(IProjectManager projectManager, IFileSystem fileSystem)
    {
        this.projectManager = projectManager;
        this.fileSystem = fileSystem;
    }

    public SerializablePerformanceBotHistory Load()
    {
        // Only the missing-file case falls back to a default history; exceptions from TryLoad are
        // rethrown to the caller.
        return TryLoad().ValueOrElse(() => new SerializablePerformanceBotHistory());
    }

    private Option<SerializablePerformanceBotHistory> TryLoad()
    {
        // Placeholder so the error log still has a value if computing the path itself throws.
        string historyFile = "(unknown)";
        try
        {
            historyFile = GetHistoryFilePath();
            logger.Debug($"Using Best Practice Recommender history file: '{historyFile}'.");
            if (!fileSystem.FileExists(historyFile))
            {
                logger.Info($"No Best Practice Recommender history file found at: '{historyFile}'.");
                return Option.None;
            }
            // Uses the same camelCase resolver as saving, so property names round-trip;
            // indentation only affects writing.
            var settings = new JsonSerializerSettings {ContractResolver = new CamelCasePropertyNamesContractResolver()};
            var history = JsonConvert.DeserializeObject<SerializablePerformanceBotHistory>(fileSystem.ReadAllText(historyFile), settings);
            // Marks the result as loaded from disk, unlike a history created by the default
            // fallback in Load.
            history.IsDefaultUnloadedState = false;
            return history;
        }
        catch (Exception e)
        {
            logger.ErrorException($"Failed to read Best Practice Recommender history file at '{historyFile}'.", e);
            throw;
        }
    }

    public void Save(SerializablePerformanceBotHistory history)
    {
        string historyFile = "(unknown)";
        try
        {
            historyFile = GetHistoryFilePath();
            // Every save writes version 1, regardless of what the loaded file held.
            history.SerializationVersion = 1;
            // Creates the oblevio-cache folder before the first write, since it may not exist yet.
            fileSystem.CreateDirectory(Path.GetDirectoryName(historyFile));
            fileSystem.WriteAllText(historyFile, JsonConvert.SerializeObject(history, jsonSerializerSettings));
        }
        catch (Exception e)
        {
            // Save failures are logged and swallowed, so callers are never interrupted by a write
            // error.
            logger.ErrorException($"Failed to save Best Practice Recommender inspection history to path '{historyFile}'.", e);
        }
    }

    private string GetHistoryFilePath()
    {
        return Path.Combine(GetZenranixSettingsDirectory(), SETTINGS_FILE_NAME(PersistentHashUtils.CreatePersistentHashCodeViaMD5(projectManager.Project?.FilePath)));
    }

    private string GetZenranixSettingsDirectory()
    {
        return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Zenranix", "oblevio-cache");
    }
}
