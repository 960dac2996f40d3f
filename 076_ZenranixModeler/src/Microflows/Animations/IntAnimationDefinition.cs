/*
 * Integer animation definition that interpolates linearly unless another function is passed, and
 * reverses by swapping its start and end values.
 */
using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    public class IntAnimationDefinition : BaseAnimationDefinition<int>
    {
        public IntAnimationDefinition(int initialValue, int endValue, TimeSpan duration, AnimationType type) 
            : this(initialValue, endValue, duration, type, AnimationFunctions.Linear)
        {
        }

        public IntAnimationDefinition(int initialValue,
            int endValue,
            TimeSpan duration,
            AnimationType type, 
            Func<int, int, TimeSpan, TimeSpan, int> animationFunction) 
            : base(initialValue, endValue, duration, type, animationFunction)
        {
        }

        public override IAnimationDefinition<int> Reverse()
        {
            // This uses the four-argument constructor, so the reversed definition interpolates
            // linearly even if this one was built with another function; duration and type carry
            // over.
            return new IntAnimationDefinition(EndValue, 
                InitialValue, 
                Duration, 
                Type);
        }
    }
}
