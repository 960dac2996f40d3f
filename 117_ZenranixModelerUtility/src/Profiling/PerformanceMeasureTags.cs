namespace Zenranix.Modeler.Utility.Profiling
{
    /// <summary>
    /// The names under which measured steps appear in the performance log.
    /// </summary>
    public static class PerformanceMeasureTags
    {
        public const string RESOLVE_CACHE_ACTIVATION = "Resolve cache activation";
    }
}
