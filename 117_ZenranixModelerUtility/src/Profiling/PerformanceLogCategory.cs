namespace Zenranix.Modeler.Utility.Profiling
{
    // gcop has a fit about primary constructors for structs
    // not understanding that this is entirely generated.
#pragma warning disable RCS1213
    public record struct PerformanceLogCategory(int Id, string Name) : IPerformanceLogItem;
#pragma warning restore RCS1213
}
