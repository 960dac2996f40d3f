/*
 * Tracks the animation renderers active in one microflow editor, draws them all when the canvas
 * paints, and invalidates the canvas on each animator tick while any is registered. Renderers
 * built through RegisterRenderer are owned by the manager; externally owned ones are left for
 * their caller to dispose. When a renderer reports completion it is unsubscribed and removed from
 * the draw list, and only owned renderers are also disposed here.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Microflows.Animations
{
    internal class MicroflowEditorAnimationRendererManager : IAnimationRendererManager, IDisposable
    {
        public MicroflowEditorAnimationRendererManager(IAnimator animator, IMicroflowEditor editor)
        {
            this.animator = animator;
            this.editor = editor;

            animator.Tick += AnimatorOnTick;
        }

        private void AnimatorOnTick()
        {
            // With no renderer registered, a tick causes no repaint.
            if (renderers.Any())
                editor.InvalidateCanvas();
        }

        private void OnAnimationCompleted(IAnimationRenderer renderer)
        {
            UnregisterRenderer(renderer);

            // Externally owned renderers are only detached, never disposed by the manager.
            if (ownedRenderers.Contains(renderer))
            {
                ownedRenderers.Remove(renderer);
                renderer.Dispose();
            }
        }

        public void RenderAnimations(Graphics graphics)
        {
            foreach (var renderer in renderers)
                renderer.RenderAnimations(graphics);
        }

        public void RegisterExternallyOwnedRenderer(IAnimationRenderer animationRenderer)
        {
            animationRenderer.AnimationCompleted += OnAnimationCompleted;

            renderers.Add(animationRenderer);
        }

        public void UnregisterExternallyOwnedRenderer(IAnimationRenderer animationRenderer)
        {
            UnregisterRenderer(animationRenderer);
        }

        public void RegisterRenderer(System.Func<IAnimator, IAnimationRenderer> rendererCreator)
        {
            // The factory receives this manager's animator, so the renderer's animations run on
            // the same clock that triggers repaints.
            var renderer = rendererCreator(animator);

            ownedRenderers.Add(renderer);

            renderer.AnimationCompleted += OnAnimationCompleted;

            renderers.Add(renderer);
        }

        public void Dispose()
        {
            animator.Tick -= AnimatorOnTick;

            // Only owned renderers are disposed; externally owned ones remain their caller's to
            // dispose.
            foreach (var renderer in ownedRenderers)
            {
                renderer.Dispose();
            }
        }

        private void UnregisterRenderer(IAnimationRenderer renderer)
        {
            renderers.Remove(renderer);

            renderer.AnimationCompleted -= OnAnimationCompleted;
        }

        private readonly IAnimator animator;
        private readonly IMicroflowEditor editor;
        private readonly List<IAnimationRenderer> ownedRenderers = new List<IAnimationRenderer>();
        private readonly List<IAnimationRenderer> renderers = new List<IAnimationRenderer>();
    }
}
