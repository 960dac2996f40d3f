/*
 * Internal contract for a performance log item identified by an integer Id.
 */
namespace Zenranix.Modeler.Utility.Profiling
{
    internal interface IPerformanceLogItem
    {
        int Id { get; }
    }
}
