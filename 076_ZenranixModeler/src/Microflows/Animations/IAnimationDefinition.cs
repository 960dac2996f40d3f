/*
 * Describes an animation running from an initial value to an end value over a duration, which can
 * be sampled at any moment or reversed.
 */
using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    public interface IAnimationDefinition<T>
    {
        T InitialValue { get; }

        T EndValue { get; }

        TimeSpan Duration { get; }

        AnimationType Type { get; }

        T ValueAt(TimeSpan moment);

        IAnimationDefinition<T> Reverse();
    }
}
