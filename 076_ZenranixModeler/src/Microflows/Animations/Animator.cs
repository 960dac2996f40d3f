/*
 * Keeps running animations keyed by Guid, each with a frame counter and total frame count, and
 * advances them on each tick of the animation thread. Each tick copies the store under a read lock
 * and computes every animation's value for its frame. It then either bumps the frame, drops a
 * finished one-time animation, or reverses an infinite one and restarts it at frame 0. Request and
 * Remove may run while Animate runs on the animation thread, so every access to the store goes
 * through the reader-writer lock. Completion and redraw events are passed to the GUI thread
 * executor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Animations
{
    [Service]
    internal class Animator : IAnimator, IDisposable
    {
        /// <summary>
        /// Raised through the GUI thread executor after any tick that had at least one running
        /// animation.
        /// </summary>
        public event Action Tick = () => {};

        public Animator(IAnimationThread animationThread, IGuiThreadExecutor guiThreadExecutor)
        {
            this.guiThreadExecutor = guiThreadExecutor;
            this.animationThread = animationThread;

            rwLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            runningAnimationsStore = new Dictionary<Guid, (int Frame, int TotalFrameCount, IAnimation Animation)>();

            animationThread.Tick += Animate;        
        }

        public event Action<Guid> AnimationCompleted;

        public IAnimation<T> Request<T>(IAnimationDefinition<T> animationDefinition)
        {
            Animation<T> value = new Animation<T>(animationDefinition);

            AddOrUpdateAnimation(value);

            return value;
        }

        public void Remove<T>(IAnimation<T> animation)
        {
            RemoveAnimation(animation.Id);
        }

        private void AddOrUpdateAnimation(IAnimation animation)
        {
            // Frames are the duration divided by the 16 ms frame delay, truncated. For example,
            // 500 ms gives 31 frames, so the last moment evaluated is 31 * 16 = 496 ms.
            int numberOfFrames = (int)(animation.Duration.TotalMilliseconds / animationThread.FramesPerSecond);
            AddOrUpdateAnimation(animation, 0, numberOfFrames);
        }

        private void AddOrUpdateAnimation(IAnimation animation, int currentFrame, int totalFrames)
        {
            rwLock.EnterWriteLock();
            // The indexer inserts or overwrites, so re-adding an animation under its existing Id
            // resets its frame to the given value.
            runningAnimationsStore[animation.Id] = (currentFrame, totalFrames, animation);
            rwLock.ExitWriteLock();
        }

        private void RemoveAnimation(Guid animationId)
        {
            rwLock.EnterWriteLock();
            runningAnimationsStore.Remove(animationId);
            rwLock.ExitWriteLock();

            // The event is raised for explicit removals as well as finished animations, and only
            // after the write lock is released, on the GUI thread.
            guiThreadExecutor.Execute(new Action(() =>
            {
                AnimationCompleted?.Invoke(animationId);
            }));
        }

        private void Animate()
        {
            // Working on a copy lets the loop take the write lock per animation and lets callers
            // add or remove animations while it runs.
            var runningAnimations = GetAnimationsSnapshot();

            foreach (var runningAnimation in runningAnimations)
            {
                var (frame, totalFrames, animation) = runningAnimation.Value;

                animation.CalculateNewValue(TimeSpan.FromMilliseconds(frame * animationThread.FramesPerSecond));

                // Frames start at 0, so this is reached on the (totalFrames + 1)th evaluation.
                if (frame == totalFrames)
                {
                    if (animation.Type == AnimationType.Infinite)
                    {
                        animation.Reverse();
                        // An infinite animation ping-pongs: the reversed definition goes back in
                        // at frame 0 with its frame count recomputed from the duration.
                        AddOrUpdateAnimation(animation);
                    }
                    else
                    {
                        RemoveAnimation(animation.Id);
                    }
                }
                else
                {
                    rwLock.EnterWriteLock();
                    // The frame advances only if the stored entry still equals the snapshot. An
                    // animation removed or re-added during this tick is left as the other caller
                    // set it.
                    if (runningAnimationsStore.TryGetValue(animation.Id, out var current) && current.Equals(runningAnimation.Value))
                    {
                        runningAnimationsStore[animation.Id] = (frame + 1, totalFrames, animation);
                    }
                    rwLock.ExitWriteLock();
                }
            }

            // Idle ticks trigger no GUI work.
            if (runningAnimations.Length > 0)
            {
                guiThreadExecutor.Execute(new Action(() =>
                {
                    Tick?.Invoke();
                }));
            }
        }

        /// <summary>
        /// Creates a snapshot of the current running animations, so that no lock is kept.
        /// </summary>
        private KeyValuePair<Guid, (int Frame, int TotalFrameCount, IAnimation Animation)>[] GetAnimationsSnapshot()
        {
            rwLock.EnterReadLock();

            try
            {
                return runningAnimationsStore.ToArray();
            }
            finally
            {
                rwLock.ExitReadLock();
            }
        }

        public void Dispose()
        {
            animationThread.Tick -= Animate;
            rwLock?.Dispose();
        }

        private readonly ReaderWriterLockSlim rwLock;
        private readonly Dictionary<Guid, (int Frame, int TotalFrameCount, IAnimation Animation)> runningAnimationsStore;
        private readonly IGuiThreadExecutor guiThreadExecutor;
        private readonly IAnimationThread animationThread;
    }
}
