/*
 * Wraps an animation definition with its own Guid and the latest computed value, so the animator
 * can advance it frame by frame and flip its direction when it repeats.
 */
using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    internal class Animation<T> : IAnimation, IAnimation<T>
    {
        private IAnimationDefinition<T> animationDefinition;

        public Animation(IAnimationDefinition<T> animationDefinition)
        {
            this.animationDefinition = animationDefinition;
            this.CurrentValue = animationDefinition.InitialValue;

            this.Id = Guid.NewGuid();
        }

        public TimeSpan Duration => animationDefinition.Duration;
        public AnimationType Type => animationDefinition.Type;
        public Guid Id { get; }
        public T CurrentValue { get; private set; }

        public void CalculateNewValue(TimeSpan moment)
        {
            CurrentValue = animationDefinition.ValueAt(moment);
        }

        public void Reverse()
        {
            animationDefinition = animationDefinition.Reverse();
            // The reversed definition starts at the old end value, so the shown value stays where
            // the last frame left it.
            CurrentValue = animationDefinition.InitialValue;
        }
    }
}
