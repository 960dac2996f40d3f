/*
 * Draws its integer animations onto a Graphics surface and raises AnimationCompleted, passing
 * itself, when they finish.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Zenranix.Modeler.Microflows.Animations
{
    public interface IAnimationRenderer : IDisposable
    {
        IList<IAnimation<int>> Animations { get; }

        event Action<IAnimationRenderer> AnimationCompleted;

        void RenderAnimations(Graphics graphics);
    }
}
