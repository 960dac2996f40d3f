/*
 * Wraps an object that is not a BackgroundEvent so the scheduler can queue it.
 */
namespace Zenranix.Modeler.Core.Background.Events
{
    class ExternalEvent(object @event) : BackgroundEvent
    {
        public object Event { get; } = @event;
    }
}
