using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    /// <summary>
    /// Id tells running animations apart; Type decides whether it stops after Duration.
    /// </summary>
    public interface IAnimation
    {
        Guid Id { get; }
        /// <summary>
        /// moment is the elapsed time used to work out the animation's current value.
        /// </summary>
        void CalculateNewValue(TimeSpan moment);
        void Reverse();

        /// <summary>
        /// Estimated duration of this animation.
        /// The animation can finish earlier
        /// depending on the implementation
        /// </summary>
        TimeSpan Duration { get; }
        AnimationType Type { get; }
    }

    public enum AnimationType
    {
        /// <summary>
        /// Animation will play and finish only once
        /// </summary>
        OneTime,

        /// <summary>
        /// Animation will repeat playing itself until it is manually removed.
        /// </summary>
        Infinite,
    }
}
