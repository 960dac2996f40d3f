namespace Zenranix.Modeler.Utility.Profiling
{
    /// <summary>
    /// The deployment's sub-tasks whose measured sequence the deployment-completed analytics event reports
    /// (PerformanceLogger.StopMeasureSequence). Explicit ids, apart from the other timer ids.
    /// </summary>
    public enum PerformanceLogIndex
    {
        GENERATE_CLASS_LOADERS = 540,
        LOAD_CLASS_LOADERS = 541,
        INITIALIZE_STRUCTURE = 542
    }
}
