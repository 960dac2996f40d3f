/*
 * Raises Tick events and reports its frames-per-second rate.
 */
using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    interface IAnimationThread
    {
        event Action Tick;

        int FramesPerSecond { get; }
    }
}
