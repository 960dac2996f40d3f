/*
 * Lists the project checks timed in the performance log, each with an explicit integer id. C#
 * gives an unnumbered member the previous value plus one and accepts duplicate values. A member
 * inserted mid-list without a number, say after ProtectedModuleCheck, would therefore compile and
 * silently become 403, the same as UsageCheck.
 */
namespace Zenranix.Modeler.Utility.Profiling
{
    /// <summary>
    /// Explicit ids from 402 to 442, with 435 unused. A new check needs a fresh number, because
    /// logged ids map back to these names.
    /// </summary>
    public enum ProjectCheckerPerformanceLogDefinition
    {
        ProtectedModuleCheck = 402,
        UsageCheck = 403,
        FeedbackWidgetProjectCheck = 404,
        ListViewCustomWidgetTracker = 405,
        SelectPageTracker = 406,
        ConflictCheck = 407,
        CheckDuplicateDataStorageGuids = 408,
        CloudFoundryDeprecationCheck = 409,
        ModuleExportTypeCheck = 410,
        DocumentCheck = 411,
        ProjectStructureCheck = 412,
        ActiveConfigurationCheck = 413,
        ConsumedKafkaServiceProjectCheck = 414,
        CheckPublishedODataServices = 415,
        CheckDuplicateProvidedWebServices = 416,
        ModuleVersionCheck = 417,
        UrlChecker = 418,
        CustomWidgetCheck = 419,
        NativeDependenciesCheck = 420,
        ExtensionDocumentCheck = 421,
        CheckDuplicatePublishedRestServices = 422,
        DuplicateIconConsistencyCheck = 423,
        OfflineProfileCheck = 424,
        SecurityCheck = 425,
        AtlasProjectCheck = 426,
        JarDependencySyncCheck = 427,
        ConversionCheck = 428,
        CheckHandlerNames = 429,
        DesignPropertiesCheck = 430,
        RuntimeSettingsCheck = 431,
        JdkVersionCheck = 432,
        ConstantValueProjectCheck = 433,
        GradleVersionCheck = 434,
        /// <summary>
        /// Without this explicit 436 it would follow 434 as 435, and every later member would drop
        /// by one, ending with PersistentNewButtonCheck at 441.
        /// </summary>
        WebUIProjectSettingsCheck = 436,
        CheckDuplicateSources = 437,
        WorkflowCommonsVersionCheck = 438,
        JarDependencyConflictCheck = 439,
        IntegrationCheck = 440,
        AtlasConversionChecker = 441,
        /// <summary>
        /// Highest id; an unnumbered member appended after it would take 443.
        /// </summary>
        PersistentNewButtonCheck = 442
    }
}
