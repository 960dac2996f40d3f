/*
 * Condition that watches a typed root-context property. It releases the first time the property
 * exists and the predicate accepts it together with the current UTC time. At that moment it stores
 * the value and builds activity arguments from it, then stays released without reading the
 * property again.
 */
using System;
using Zenranix.Modeler.Core.Background.Activities;
using Zenranix.Modeler.Core.Background.Events;
using Zenranix.Modeler.Core.State;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    internal class RootContextPropertyCondition<TProperty, TArguments> : Condition, IArgumentsCondition where TArguments : IActivityArguments
    {
        private readonly IRootContext rootContext;
        private readonly PropertySelector selector;
        private readonly Func<TProperty, DateTime, bool> predicate;
        private readonly Func<TProperty, DateTime, TArguments> argumentsExtractor;
        private readonly Func<TProperty, string> waitDescriptor;

        private IActivityArguments? arguments;
        private bool fulfilled;
        private TProperty? value;

        public RootContextPropertyCondition(IRootContext rootContext, PropertySelector selector, Func<TProperty, DateTime, bool> predicate, Func<TProperty, DateTime, TArguments> argumentsExtractor, Func<TProperty, string> waitDescriptor)
        {
            this.rootContext = rootContext;
            this.selector = selector;
            this.predicate = predicate;
            this.argumentsExtractor = argumentsExtractor;
            this.waitDescriptor = waitDescriptor;
        }

        /// <summary>
        /// The descriptor receives the captured value, which stays at its default until the
        /// condition has released.
        /// </summary>
        public override string WaitDescription => waitDescriptor == null ? $"Property {selector}" : waitDescriptor(value!);

        public override bool Release(BackgroundEvent @event, DateTime utcTime)
        {
            if (fulfilled)
            {
                return true;
            }

            // A missing property or a rejecting predicate leaves the condition unfulfilled, and
            // nothing is stored.
            if (!rootContext.TryGet<TProperty>(selector, out var value))
            {
                return fulfilled;
            }

            if (!predicate(value!, utcTime))
            {
                return fulfilled;
            }

            fulfilled = true;
            this.value = value;

            // The extractor runs once, with the same value and time that the predicate accepted.
            arguments = argumentsExtractor(value!, utcTime);

            return fulfilled;
        }

        public bool TryExtractArguments(out IActivityArguments? args)
        {
            args = arguments;

            // False before release or when the extractor returned null.
            return arguments != null;
        }
    }
}
