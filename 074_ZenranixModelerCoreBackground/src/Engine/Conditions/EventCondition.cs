/*
 * Condition that releases once an event of type TEvent passes the optional predicate. It then
 * stays released and keeps that event so that arguments can be drawn from it.
 */
using System;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Events;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    public class EventCondition<TEvent> : Condition, IArgumentsCondition where TEvent : BackgroundEvent
    {
        private readonly Func<TEvent, bool> predicate;
        private bool fulfilled;

        public EventCondition(Func<TEvent, bool>? predicate = null)
        {
            this.predicate = predicate!;
        }

        public TEvent? Event { get; private set; }

        public override bool Release(BackgroundEvent backgroundEvent, DateTime utcTime)
        {
            if (fulfilled)
            {
                return true;
            }

            // Events of other types leave the state unchanged and are not recorded.
            if (backgroundEvent is not TEvent @event)
            {
                return fulfilled;
            }

            // Without a predicate, the first TEvent with any content fulfils the condition.
            fulfilled = predicate == null || predicate.Invoke(@event);

            if (fulfilled)
            {
                Event = @event;
            }

            return fulfilled;
        }

        public bool TryExtractArguments(out IActivityArguments? arguments)
        {
            arguments = null;

            // False until a matching event has been stored; after that, the event itself decides.
            return Event != null && Event.TryExtractArguments(out arguments);
        }

        public override string WaitDescription => $"Event {typeof(TEvent)}";
    }
}
