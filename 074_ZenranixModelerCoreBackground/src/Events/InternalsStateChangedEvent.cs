/*
 * Single shared marker telling the outer handler that active jobs changed; being an infrastructure
 * event, the scheduler never passes it to the pool.
 */
namespace Zenranix.Modeler.Core.Background.Events
{
    class InternalsStateChangedEvent : BackgroundEvent, IInfrastructureEvent
    {
        public static InternalsStateChangedEvent Instance { get; }

        static InternalsStateChangedEvent()
        {
            Instance = new InternalsStateChangedEvent();
        }
    }
}
