namespace Zenranix.Modeler.Utility.Profiling
{
    /// <summary>
    /// The timers of an app's life cycle that running an app starts as one sequence
    /// (PerformanceLogger.StartMeasureSequence). Explicit ids, apart from the PerformanceLogDefinitions ids.
    /// </summary>
    public enum AppLifeCycleTimerCustomDimension
    {
        AppStarting = 530,
        AppStartTotal = 531,
        StartApp = 532
    }
}
