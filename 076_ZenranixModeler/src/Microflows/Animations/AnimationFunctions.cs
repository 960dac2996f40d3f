/*
 * Integer linear interpolation, used as the default function for integer animation definitions.
 */
using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    public static class AnimationFunctions
    {
        public static int Linear(int initialValue, int endValue, TimeSpan duration, TimeSpan moment)
        {
            int delta = endValue - initialValue;

            double durationInMilliseconds = duration.TotalMilliseconds;
            double momentInMilliseconds = moment.TotalMilliseconds;

            // Example: 0 to 70 over 500 ms at 250 ms gives 70 * 250 / 500 + 0 = 35; the cast
            // truncates any fraction toward zero.
            return (int) (delta * momentInMilliseconds / durationInMilliseconds + initialValue);
        }
    }
}
