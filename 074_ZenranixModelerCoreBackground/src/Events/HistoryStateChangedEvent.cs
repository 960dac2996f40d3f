/*
 * Single shared marker telling the outer handler that job history changed; being an infrastructure
 * event, the scheduler never passes it to the pool.
 */
namespace Zenranix.Modeler.Core.Background.Events
{
    class HistoryStateChangedEvent : BackgroundEvent, IInfrastructureEvent
    {
        public static HistoryStateChangedEvent Instance { get; }

        static HistoryStateChangedEvent()
        {
            Instance = new HistoryStateChangedEvent();
        }
    }
}
