/*
 * Supplies the scheduler that the listener's buffer timer runs on. Production code uses
 * DefaultScheduler.
 */
using System.Reactive.Concurrency;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Analytics.AWS
{
     public interface ISchedulerProvider
    {
        IScheduler BufferScheduler { get; }
    }


    [Service]
    public class SchedulerProvider : ISchedulerProvider
    {
        public IScheduler BufferScheduler => DefaultScheduler.Instance;
    }
}
