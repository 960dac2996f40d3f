/*
 * Turns definitions into live animations that can be removed, raising Tick and completion events
 * that carry an animation's Guid.
 */
using System;

namespace Zenranix.Modeler.Microflows.Animations
{
    public interface IAnimator
    {
        event Action Tick;

        event Action<Guid> AnimationCompleted;

        IAnimation<T> Request<T>(IAnimationDefinition<T> animationDefinition);

        void Remove<T>(IAnimation<T> animation);
    }
}
