/*
 * Holds a start value, end value, duration and repeat type together with an interpolation
 * function, and answers what the value is at a given time offset. Subclasses decide how the
 * reversed definition is built.
 */
using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    public abstract class BaseAnimationDefinition<T> : IAnimationDefinition<T>
    {
        public T InitialValue { get; }
        public T EndValue { get; }
        public TimeSpan Duration { get; }
        public AnimationType Type { get; }

        protected BaseAnimationDefinition(T initialValue,
            T endValue, 
            TimeSpan duration, 
            AnimationType type, 
            Func<T, T, TimeSpan, TimeSpan, T> animationFunction)
        {
            InitialValue = initialValue;
            EndValue = endValue;
            Duration = duration;
            Type = type;

            this.animationFunction = animationFunction;
        }

        public T ValueAt(TimeSpan moment)
        {
            // Any moment at or past the duration yields exactly the end value. For non-negative
            // moments, a zero duration therefore never reaches the function's division.
            if (moment.TotalMilliseconds >= Duration.TotalMilliseconds)
                return EndValue;

            return animationFunction(InitialValue, EndValue, Duration, moment);
        }

        public abstract IAnimationDefinition<T> Reverse();

        private readonly Func<T, T, TimeSpan, TimeSpan, T> animationFunction;
    }
}
