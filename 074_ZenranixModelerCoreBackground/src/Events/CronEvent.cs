/*
 * Scheduler tick event that flushes batched change flags; one shared Instance is exposed.
 */
namespace Zenranix.Modeler.Core.Background.Events
{
    class CronEvent : BackgroundEvent
    {
        public static CronEvent Instance { get; }

        static CronEvent()
        {
            Instance = new CronEvent();
        }
    }
}
