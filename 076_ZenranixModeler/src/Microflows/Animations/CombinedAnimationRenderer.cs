/*
 * Base for renderers that draw from several integer animations at once. Subclasses register
 * definitions with the animator and draw from the returned animations' current values. It listens
 * to the animator's completion events and drops each finished animation from its list. Once the
 * list is empty it raises its own AnimationCompleted, telling its owner the whole effect is done.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Zenranix.Modeler.Microflows.Animations
{
    public abstract class CombinedAnimationRenderer : IAnimationRenderer, IDisposable
    {
        public IList<IAnimation<int>> Animations { get; }

        public event Action<IAnimationRenderer> AnimationCompleted;

        protected CombinedAnimationRenderer(IAnimator animator)
        {
            this.animator = animator;

            Animations = new List<IAnimation<int>>();

            animator.AnimationCompleted += AnimatorOnAnimationCompleted;
        }

        private void AnimatorOnAnimationCompleted(Guid animationId)
        {
            // The animator reports completions for every animation it runs, so Ids not in this
            // list leave the list unchanged.
            var animation = Animations.FirstOrDefault(ani => ani.Id == animationId);
            if (animation != null)
                Animations.Remove(animation);

            // This check runs for any reported Id, including ones that were not in the list.
            if (!Animations.Any())
                OnAnimationCompleted();
        }

        public void Dispose()
        {
            animator.AnimationCompleted -= AnimatorOnAnimationCompleted;

            // The handler was removed above, so the completion events these removals cause do not
            // reach this renderer.
            foreach (var animation in Animations)
            {
                animator.Remove(animation);
            }
        }

        protected IAnimation<int> RegisterAnimation(IAnimationDefinition<int> animationDefinition)
        {
            var animation = animator.Request(animationDefinition);

            Animations.Add(animation);

            return animation;
        }

        protected virtual void OnAnimationCompleted()
        {
            AnimationCompleted?.Invoke(this);
        }

        public abstract void RenderAnimations(Graphics graphics);

        private readonly IAnimator animator;
    }
}
