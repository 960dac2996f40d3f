/*
 * Loads a project file into the modeler, reusing as much of the previously loaded project as
 * possible. Load checks that the file exists and that its version is acceptable, then reads the
 * mpr as unit info and compares it with the info from the last call. When the product version
 * matches the running modeler and the same project is loaded again, units whose contents hash is
 * unchanged are handed back for reuse; otherwise the previous project is closed and a fresh one is
 * opened with all events raised. The project and info kept from each call drive the next call's
 * decision.
 */
using Zenranix.Common;
using Zenranix.Governance.Api;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Main;
using Zenranix.Modeler.Plugins;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Projects.Postprocessing;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Collections;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.Utility.Versioning;
using Result = Zenranix.Modeler.Utility.Result;
using IModelerVersionProvider = Zenranix.Modeler.Utility.Versioning.IModelerVersionProvider;

namespace Zenranix.Governance.Project;

[Service]
internal class GovernanceProjectLoader(
    IModelerVersionProvider modelerVersionProvider,
    IProjectManager projectManager,
    IPluginManager pluginManager,
    IMetadataRetriever metadataRetriever,
    IMprRepository mprRepository,
    IDatabaseManager databaseManager)
    : IGovernanceProjectLoader
{
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();
    private const bool forceFullDeployment = false; // Use for debugging purposes
    /// <summary>
    /// Set together at the end of each Load, so previousMprInfo is non-null whenever
    /// previousProject is.
    /// </summary>
    private IProject? previousProject;
    private MprInfo? previousMprInfo;

    /// <summary>
    /// Loads the project in mpr format as a mpr info instance
    /// </summary>
    public MprInfo LoadOlderVersion(string mprFilePath)
    {
        if (!File.Exists(mprFilePath))
        {
            throw new Exception($"Project file '{mprFilePath}' does not exist.");
        }

        // Unlike Load, no version check is made, and the type cache is turned off before reading.
        MprObject.UseTypeCache = false;

        return mprRepository.LoadMpr(mprFilePath, null, true);
    }

    public IProject Load(string mprFilePath, bool allowProjectConversion)
    {
        if (!File.Exists(mprFilePath))
        {
            throw new Exception($"Project file '{mprFilePath}' does not exist.");
        }

        // A metadata retrieval failure or a failed version check throws.
        var versionCheck = CheckVersion(RetrieveMetadata(mprFilePath), allowProjectConversion);
        if (versionCheck.Failed)
        {
            throw new Exception(versionCheck.ErrorMessage);
        }
        // Enabled only after the version check has passed, before any mpr data is read.
        MprObject.UseTypeCache = true;

        IProject project;

        // Load mpr as information object to see which parts have changed since last time
        var mprInfo = mprRepository.LoadMpr(mprFilePath, null, false);

        bool isCorrectProductVersion = mprInfo.Metadata.ProductVersion == modelerVersionProvider.GetVersionWithBuildNumber();
        // Needs the same file path and the previous project's root unit still present in the new
        // file; on the first call previousProject is null, so this is false.
        bool isSameProjectAsPrevious = previousProject?.FilePath == mprFilePath && mprInfo.Units.ContainsKey(previousProject.ID);

        LoggerUtil.Debug(logger, "Deciding to either refresh or completely reload the project");
        LoggerUtil.Debug(logger, "Zenranix Studio Pro version: " + modelerVersionProvider.GetVersionWithBuildNumber());
        LoggerUtil.Debug(logger, "Project version: " + mprInfo.Metadata.ProductVersion);
        LoggerUtil.Debug(logger, $"isSameProjectAsPrevious: {isSameProjectAsPrevious}");

        if (isCorrectProductVersion && isSameProjectAsPrevious)
        {
            LoggerUtil.Debug(logger, "Updating running project is possible, refreshing project in memory.");

            // Determine changed parts.
            var unchangedUnitIds = GetUnchangedUnitIds(previousMprInfo!, mprInfo!);

            // Maps each unchanged ID to the storage unit already loaded for it, so only changed or
            // new units are read from the file.
            var unitsDict = ProjectUtil.BuildUnitDictionary(previousProject);
            var unchangedUnits = unchangedUnitIds.ToDictionary(
                id => id,
                id => unitsDict[id]);

            // Include the already loaded project
            unchangedUnits[previousProject.ID] = previousProject;

            project = LoadProject(mprFilePath, unchangedUnits);
            // Listeners are told the structure changed, but the closed and opened project events
            // are not raised on this path.
            project.RaiseStructureChanged(null);
        }
        else
        {
            // Closing events go out before the new project is loaded, and opened events only after
            // it is set on the manager and postprocessed.
            if (previousProject != null)
            {
                projectManager.RaiseProjectClosed(previousProject, false);
                pluginManager.HandleProjectClosed(previousProject);
            }

            LoggerUtil.Debug(logger, "Updating running project NOT possible.");
            project = LoadProject(mprFilePath, null);
            projectManager.Project = project;
            Postprocessor.PostprocessProjectStatic(project);
            projectManager.RaiseBeforeProjectOpened();
            projectManager.RaiseProjectOpened(false);
            pluginManager.HandleProjectOpened(project);
        }

        previousProject = project;
        previousMprInfo = mprInfo;

        return project;
    }

    /// <summary>
    /// Keeps IDs present in both infos with equal ContentsHash; e.g. old A:h1, B:h2, C:h3 and new
    /// A:h1, B:h9 give only A, and units new to the file are never included.
    /// </summary>
    private static IEnumerable<Guid> GetUnchangedUnitIds(MprInfo oldMprInfo, MprInfo newMprInfo)
    {
        var cachedObjectIds = new HashSet<Guid>();
        foreach (var (id, mprUnit) in oldMprInfo.Units)
        {
            if (!newMprInfo.Units.ContainsKey(id))
            {
                continue;
            }

            // ContentsHash is a recursive hash of the unit. Because of this calculated property, you can also tell if some
            // property of a child unit has changed by the change in unit's ContentsHash, so this simple check
            // is indeed enough to determine whether or not we can reuse a unit.
            var newUnit = newMprInfo.Units[id];
            if (mprUnit.ContentsHash == newUnit.ContentsHash)
            {
                cachedObjectIds.Add(id);
            }
        }

        return cachedObjectIds;
    }

    private IProject LoadProject(string mprFilePath, Dictionary<Guid, IStorageUnit>? unchangedUnits)
    {
        try
        {
            var project = databaseManager.Do(mprFilePath, db =>
            {
                // An empty dictionary means no unit is reused and everything is read from the
                // file.
                var loadedProject = db.Load<Zenranix.Modeler.Projects.Project>(null, unchangedUnits ?? []);

                // Load warnings are only written to the console and do not stop loading.
                if (!db.Log.IsEmpty)
                {
                    Console.WriteLine("Loading the project resulted in some warnings:");
                    Console.WriteLine(db.Log.ToString());
                }

                return loadedProject;
            });

            // Conversion runs after loading in both the refresh and the full reload path, and a
            // failure aborts the load.
            if (!project.ConvertProject(mprFilePath, ConversionMode.ModelAndFileSystem))
            {
                throw new Exception("Could not convert the project.");
            }

            return project;
        }
        catch (StorageException e)
        {
            // Only the storage error's message is carried into the new exception.
            throw new Exception("Error while reading project file: " + e.Message);
        }
    }

    public Result CheckVersion(Metadata metadata, bool allowProjectConversion)
    {
        return CheckProjectVersion(metadata, allowProjectConversion);
    }

    private Result CheckProjectVersion(Metadata metadata, bool allowProjectConversion)
    {
        var projectFileVersion = metadata.ProductVersion;

        // With conversion allowed, the version rule is left to the provider; otherwise the file's
        // version must exactly equal the running version with build number, compared as strings.
        if (allowProjectConversion)
        {
            return modelerVersionProvider.CheckProjectVersion(projectFileVersion);
        }
        var expectedVersion = modelerVersionProvider.GetVersionWithBuildNumber();

        return Result.Conditional(projectFileVersion == expectedVersion,
            Localizations.I18n("Project version '{0}' does not exactly match TorreTix version '{1}'. Use loose version check option for less strict version checking.", projectFileVersion, expectedVersion));
    }

    public Metadata RetrieveMetadata(string mprFilePath)
    {
        var result = metadataRetriever.RetrieveMetadata(mprFilePath);

        // Carries the retriever's error message and underlying exception.
        if (result.Failed)
        {
            throw new Exception(result.ErrorMessage, result.Exception);
        }

        return result.Value;
    }
}
