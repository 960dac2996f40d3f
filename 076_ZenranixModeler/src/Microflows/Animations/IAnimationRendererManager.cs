/*
 * Draws every managed renderer onto one Graphics surface; holds renderers built from an IAnimator
 * through a factory delegate, plus ones callers register and unregister.
 */
using System;
using System.Drawing;

namespace Zenranix.Modeler.Microflows.Animations
{
    public interface IAnimationRendererManager : IDisposable
    {
        void RenderAnimations(Graphics graphics);

        void RegisterExternallyOwnedRenderer(IAnimationRenderer animationRenderer);

        void UnregisterExternallyOwnedRenderer(IAnimationRenderer animationRenderer);

        void RegisterRenderer(Func<IAnimator, IAnimationRenderer> rendererCreator);
    }
}
