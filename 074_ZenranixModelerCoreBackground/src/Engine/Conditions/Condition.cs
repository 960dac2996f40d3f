/*
 * Abstract base for conditions: Release judges an event and a UTC time, and WaitDescription names
 * the wait.
 */
using System;
using Zenranix.Modeler.Core.Background.Events;

#nullable enable

namespace Zenranix.Modeler.Core.Background.Engine.Conditions
{
    public abstract class Condition : ICondition
    {
        public abstract bool Release(BackgroundEvent @event, DateTime utcTime);

        public abstract string WaitDescription { get; }
    }
}
