/*
 * Supplies the scheduler that times the batching of analytics events.
 */
using System.Reactive.Concurrency;

namespace Zenranix.Modeler.Analytics.DPA
{
    public interface IDPASchedulerProvider
    {
        IScheduler BufferScheduler { get; }
    }
}
