/*
 * Condition that re-reads a root-context property on every evaluation and lets a predicate decide
 * from whether the property exists and from its value. It never latches, so it can block again.
 */
using System;
using Zenranix.Modeler.Core.Background.Events;
using Zenranix.Modeler.Core.State;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    public class RootContextCondition<TPropertyValue> : Condition
    {
        private readonly IRootContext rootContext;
        private readonly PropertySelector selector;
        private readonly Func<bool, TPropertyValue?, bool> predicate;

        public RootContextCondition(IRootContext rootContext, PropertySelector selector, Func<bool, TPropertyValue?, bool> predicate, string waitDescription)
        {
            WaitDescription = waitDescription;
            this.rootContext = rootContext;
            this.selector = selector;
            this.predicate = predicate;
        }

        public override bool Release(BackgroundEvent backgroundEvent, DateTime utcTime)
        {
            if (!rootContext.TryGet<TPropertyValue>(selector, out var value))
            {
                // A missing property passes false and the type's default. The blocking rule that
                // activities use releases in this case, because its predicate accepts missing or
                // false.
                return predicate(false, default);
            }

            return predicate(true, value);
        }

        public override string WaitDescription { get; }
    }
}
