/*
 * Condition that waits for an ExternalEvent wrapping a payload of exactly type TEvent, optionally
 * tested by a predicate that also gets the current UTC time. Once accepted it stays released. An
 * optional extractor turns the accepted payload into activity arguments.
 */
using System;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Events;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    internal class ExternalEventCondition<TEvent, TArguments> : Condition, IArgumentsCondition where TEvent : class where TArguments : IActivityArguments
    {
        private readonly Func<TEvent, DateTime, bool>? predicate;
        private readonly Func<TEvent, TArguments>? extractor;
        private readonly Func<TEvent, string>? waitDescriptor;
        private IActivityArguments? arguments;
        private bool fulfilled;
        private TEvent? lastEvent;

        public ExternalEventCondition(Func<TEvent, DateTime, bool>? predicate = null, Func<TEvent, TArguments>? extractor = null, Func<TEvent, string>? waitDescriptor = null)
        {
            this.predicate = predicate;
            this.extractor = extractor;
            this.waitDescriptor = waitDescriptor;
        }

        /// <summary>
        /// With a descriptor, the label is built from the most recently seen payload.
        /// </summary>
        public override string WaitDescription => waitDescriptor == null ? $"Event {typeof(TEvent)}" : waitDescriptor(lastEvent!);

        public override bool Release(BackgroundEvent backgroundEvent, DateTime utcTime)
        {
            if (fulfilled)
            {
                return true;
            }

            if (backgroundEvent is not ExternalEvent externalEvent)
            {
                return false;
            }

            // The type check is exact, so a payload whose type derives from TEvent does not match.
            if (externalEvent.Event?.GetType() != typeof(TEvent))
            {
                return false;
            }

            var @event = (TEvent)externalEvent.Event;

            // The payload is recorded before the predicate runs, so WaitDescription can describe
            // the latest payload even when it was rejected.
            lastEvent = @event;

            fulfilled = predicate == null || predicate(@event, utcTime);

            if (fulfilled && extractor != null)
            {
                arguments = extractor(@event);
            }

            return fulfilled;
        }

        public bool TryExtractArguments(out IActivityArguments? args)
        {
            args = arguments;

            // False when no extractor was given or when the extractor returned null.
            return arguments != null;
        }
    }
}
