/*
 * Supplies Rx's default scheduler as the timer for the listener's 30-second event buffer.
 */
using System.Reactive.Concurrency;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.DPA
{
    [Service]
    public class DPASchedulerProvider: IDPASchedulerProvider
    {
        public IScheduler BufferScheduler => DefaultScheduler.Instance;
    }
}
