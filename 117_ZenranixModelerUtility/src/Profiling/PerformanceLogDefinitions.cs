/*
 * Holds fixed tables of performance-log categories and measurement definitions and answers lookups
 * against them by integer id. Each definition carries its own id, the id of its category and a
 * description, and category names live in a separate table. The Get methods use Single, so they
 * throw for an unknown id. The DoesPerformanceLog...IdExist methods log a warning and return false
 * instead, which lets callers check an id before asking for its category or description. Neither
 * table changes after the type is initialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Utility.Profiling;

public static class PerformanceLogDefinitions
{
    /// <summary>
    /// Shared logger, used only when an existence check fails.
    /// </summary>
    private static readonly ILogger logger = LogManager.GetCurrentClassLogger();

    /// <summary>
    /// The deployment measurements callers name: 500 "Running the app locally" and 504 "Deployment Workers".
    /// </summary>
    public const int DeploymentRun = 500;
    /// <summary>
    /// Both constants must stay equal to ids present in the definitions table, otherwise
    /// GetCategoryId and GetDescription throw when given them.
    /// </summary>
    public const int DeploymentWork = 504;

    /// <summary>
    /// Category ids run from 0 to 11 without gaps, and each definition's second argument refers to
    /// one of them. GetCategoryName searches this list, so a definition whose category id is
    /// missing here makes that call throw.
    /// </summary>
    private static readonly List<PerformanceLogCategory> categories =
    [
        new (0, "Startup"),
        new (1, "Documents"),
        new (2, "Usages"),
        new (3, "UI"),
        new (4, "Model"),
        new (5, "Deployment"),
        new (6, "Atlas"),
        new (7, "Layout"),
        new (8, "Microflow Editors"),
        new (9, "Projects"),
        new (10, "Security bot"),
        new (11, "App Conversion")
    ];

    /// <summary>
    /// Definition ids are not contiguous (for example 802 and 804 are absent), so code must look
    /// them up rather than step through a range. In every entry the id divided by 100 equals the
    /// category id (505 / 100 = 5, 1103 / 100 = 11, 51 / 100 = 0), but nothing enforces this. The
    /// category id is the stored second argument, so a new entry must set it explicitly. Ids must
    /// stay unique: a duplicate would make every Single lookup for that id throw, while the
    /// existence check would still return true.
    /// </summary>
    private static readonly List<PerformanceLogDefinition> definitions =
    [
        #region Startup

        new (0, 0, "Startup time before showing the splash screen"),
        new (1, 0, "Startup time after showing the splash screen"),
        new (51, 0, "End to end perceived startup time of StudioPro"),

        #endregion Startup

        #region Documents

        new (100, 1, "Performing project-related operations after deleting multiple documents from the App Explorer"),
        new (101, 1, "Moving multiple documents in the App Explorer"),
        new (102, 1, "Duplicating multiple documents in the App Explorer"),
        new (103, 1, "Saving multiple documents"),
        new (104, 1, "Including/excluding documents in the App Explorer"),
        new (105, 1, "Moving a single document in the App Explorer"),
        new (106, 1, "Moving a folder in the App Explorer"),
        new (107, 1, "Moving a module in the App Explorer"),
        new (108, 1, "Adding a folder in the App Explorer"),
        new (109, 1, "Adding a document in the App Explorer"),
        new (110, 1, "Adding a module in the App Explorer"),
        new (111, 1, "Deleting items upon clicking 'Continue' on the confirmation dialog"),
        new (112, 1, "Deleting a protected module from the App Explorer"),
        new (113, 1, "Renaming items upon pressing 'OK' in the 'Rename' dialog"),
        new (114, 1, "Selecting an active document in the App Explorer"),
        new (115, 1, "Saving a document"),
        new (116, 1, "Saving the active document in the tabbed editor"),
        new (117, 1, "End to end adding a microflow"),
        new (118, 1, "End to end adding a nanoflow"),
        new (119, 1, "End to end duplicate multiple documents"),

        #endregion Documents

        #region Usages

        new (200, 2, "Finding usages of a document"),
        new (201, 2, "Finding usages of a module"),
        new (202, 2, "Finding usages of other modules by a module"),

        #endregion Usages

        #region UI

        new (300, 3, "Raising the tabbed editor changed event"),
        new (301, 3, "Expanding an item in the 'Tree Control'"),
        new (302, 3, "Collapsing an item in the 'Tree Control'"),
        new (303, 3, "Expanding all items in the 'Tree Control'"),
        new (304, 3, "Collapsing all items in the 'Tree Control'"),

        #endregion UI

        #region Model

        new (400, 4, "Checking the app for consistency errors"),
        new (401, 4, "Fill domain model caches"),
        new (402, 4, "Consistency errors check by ProtectedModuleCheck"),
        new (403, 4, "Consistency errors check by UsageCheck"),
        new (404, 4, "Consistency errors check by FeedbackWidgetProjectCheck"),
        new (405, 4, "Consistency errors check by ListViewCustomWidgetTracker"),
        new (406, 4, "Consistency errors check by SelectPageTracker"),
        new (407, 4, "Consistency errors check by ConflictCheck"),
        new (408, 4, "Consistency errors check by CheckDuplicateDataStorageGuids"),
        new (409, 4, "Consistency errors check by CloudFoundryDeprecationCheck"),
        new (410, 4, "Consistency errors check by ModuleExportTypeCheck"),
        new (411, 4, "Consistency errors check by DocumentCheck"),
        new (412, 4, "Consistency errors check by ProjectStructureCheck"),
        new (413, 4, "Consistency errors check by ActiveConfigurationCheck"),
        new (414, 4, "Consistency errors check by ConsumedKafkaServiceProjectCheck"),
        new (415, 4, "Consistency errors check by CheckPublishedODataServices"),
        new (416, 4, "Consistency errors check by CheckDuplicateProvidedWebServices"),
        new (417, 4, "Consistency errors check by ModuleVersionCheck"),
        new (418, 4, "Consistency errors check by PageUrlChecker"),
        new (419, 4, "Consistency errors check by CustomWidgetCheck"),
        new (420, 4, "Consistency errors check by NativeDependenciesCheck"),
        new (421, 4, "Consistency errors check by ExtensionDocumentCheck"),
        new (422, 4, "Consistency errors check by CheckDuplicatePublishedRestServices"),
        new (423, 4, "Consistency errors check by DuplicateIconConsistencyCheck"),
        new (424, 4, "Consistency errors check by OfflineProfileCheck"),
        new (425, 4, "Consistency errors check by SecurityCheck"),
        new (426, 4, "Consistency errors check by AtlasProjectCheck"),
        new (427, 4, "Consistency errors check by JarDependencySyncCheck"),
        new (428, 4, "Consistency errors check by ConversionCheck"),
        new (429, 4, "Consistency errors check by CheckHandlerNames"),
        new (430, 4, "Consistency errors check by DesignPropertiesCheck"),
        new (431, 4, "Consistency errors check by RuntimeSettingsCheck"),
        new (432, 4, "Consistency errors check by JdkVersionCheck"),
        new (433, 4, "Consistency errors check by ConstantValueProjectCheck"),
        new (434, 4, "Consistency errors check by GradleVersionCheck"),
        new (435, 4, "Synchronizing the model with the filesystem"),
        new (436, 4, "Consistency errors check by WebUIProjectSettingsCheck"),
        new (437, 4, "Consistency errors check by CheckDuplicateSources"),
        new (438, 4, "Consistency errors check by WorkflowCommonsVersionCheck"),
        new (439, 4, "Consistency errors check by JarDependencyConflictCheck"),

        #endregion Model

        #region Deployment

        new (500, 5, "Running the app locally"),
        new (501, 5, "Creating a deployment package"),
        new (502, 5, "Deploying the app for Eclipse"),
        new (503, 5, "Checking deployment prerequisites"),
        new (504, 5, "Deployment Workers"),
        new (505, 5, "Java Compilation"),
        new (506, 5, "Taking a snapshot"),
        new (507, 5, "Launching the runtime"),
        new (508, 5, "Handling the runtime launched event"),
        new (509, 5, "Starting the runtime controller"),

        new (510, 5, "Deployment phase - Initialize"),
        new (511, 5, "Deployment phase - Check Prerequisites"),
        new (512, 5, "Deployment phase - Clean deployment directory"),
        new (513, 5, "Deployment phase - Perform model transformations"),
        new (514, 5, "Deployment phase - Generate deployment files"),
        new (515, 5, "Deployment phase - Prepare deployment"),
        new (516, 5, "Deployment phase - Build deployment structure"),
        new (517, 5, "Deployment phase - Finalize deployment structure"),
        new (518, 5, "Deployment phase - Bundle application"),
        new (519, 5, "Deployment phase - Compress deployment package"),
        new (520, 5, "Deployment phase - Clean up"),
        new (521, 5, "Deployment phase - Synchronize with file system"),
        new (522, 5, "Deployment phase - Save model to deployment directory"),

        new (551, 5, "End to end running app locally"),
        new (552, 5, "End to end creating a deployment package"),

        #endregion Deployment

        #region Atlas

        new (600, 6, "Compiling SASS"),
        new (601, 6, "Exporting theme"),

        #endregion Atlas

        #region Layout

        new (700, 7, "Resetting layout"),
        new (701, 7, "Opening a tool window"),
        new (702, 7, "Adding a tool window"),
        new (703, 7, "Closing a docking window (i.e. tool window)"),
        new (704, 7, "Removing a tool window"),
        new (705, 7, "Hiding all tool windows"),

        #endregion Layout

        #region Microflow Editors

        new (800, 8, "Creating a microflow editor"),
        new (801, 8, "Closing a microflow editor"),
        new (803, 8, "Adding an object to a microflow editor via the context menu (right-click)"),
        new (805, 8, "Removing an object from a microflow editor"),
        new (806, 8, "Adding an object to a microflow editor via drag & drop"),
        new (807, 8, "Adding an object to a microflow editor via copy/paste"),
        new (808, 8, "Adding an object to a microflow editor via Microflow Recommender (static suggestion)"),
        new (809, 8, "Adding an object to a microflow editor via Microflow Recommender (dynamic suggestion)"),
        new (810, 8, "Handling microflow editor web message"),

        #endregion Microflow Editors

        #region Projects

        new (900, 9, "Opening a project from the app selector"),
        new (901, 9, "Switching branches"),
        new (902, 9, "Checking out a project"),
        new (903, 9, "Closing a project from the 'File' top menu"),
        new (904, 9, "Opening a project from a file"),
        new (905, 9, "Loading local apps for the App Selector"),
        new (906, 9, "Loading Sprintr apps for the App Selector"),
        new (907, 9, "Loading the branches of an app for the App Selector"),
        new (951, 9, "End to end opening a local app using File dialog"),
        new (952, 9, "End to end opening local app from App Selector"),

        #endregion Projects

        #region SecurityBot

        new (1000, 10, "Generating security recommendations"),

        #endregion SecurityBot

        #region AppConversion

        new (1100, 11, "Converting an app"),
        new (1101, 11, "Saving an mxunit file"),
        new (1102, 11, "Deleting an mxunit file"),
        new (1103, 11, "Logging into mpr journal file")

        #endregion AppConversion
    ];

    /// <summary>
    /// Returns the stored category id of a definition, for example 505 gives 5. An id not in the
    /// table throws InvalidOperationException from Single rather than returning a default.
    /// </summary>
    public static int GetCategoryId(int id) => definitions.Single(d => d.Id == id).CategoryId;

    /// <summary>
    /// Takes a category id, not a definition id, so the usual chain is
    /// GetCategoryName(GetCategoryId(505)), which yields "Deployment". An unknown category id
    /// throws.
    /// </summary>
    public static string GetCategoryName(int id) => categories.Single(d => d.Id == id).Name;

    /// <summary>
    /// Same lookup as GetCategoryId but returns the description text; 117 gives "End to end adding
    /// a microflow", and an unknown id throws.
    /// </summary>
    public static string GetDescription(int id) => definitions.Single(d => d.Id == id).Description;

    /// <summary>
    /// Non-throwing check for a category id, for example 11 returns true and 12 logs a warning and
    /// returns false. The interpolated warning text is built before the check runs but is only
    /// logged on a miss.
    /// </summary>
    public static bool DoesPerformanceLogCategoryIdExist(int id) => DoesPerformanceLogItemIdExist(id, categories, $"The performance log category of id '{id}' is not included in the existing categories.");
    /// <summary>
    /// Same check against the definitions table: 802 logs a warning and returns false, 803 returns
    /// true.
    /// </summary>
    public static bool DoesPerformanceLogDefinitionIdExist(int id) => DoesPerformanceLogItemIdExist(id, definitions, $"The performance log definition of id '{id}' is not included in the existing definitions.");

    /// <summary>
    /// Shared by both checks through the IPerformanceLogItem constraint, which gives access to Id
    /// on categories and definitions alike. The caller supplies the wording of the warning, so each
    /// table reports its own kind of item.
    /// </summary>
    private static bool DoesPerformanceLogItemIdExist<T>(int id, List<T> performanceLogItems, string assertMessage) where T : IPerformanceLogItem
    {
        // Exists stops at the first match, so unlike Single it tolerates duplicate ids.
        if (performanceLogItems.Exists(i => i.Id == id)) {
            return true;
        }

        // A miss is reported as a warning and not thrown, leaving the caller to decide whether to
        // skip the measurement.
        logger.Warn(assertMessage);
        return false;
    }
}
