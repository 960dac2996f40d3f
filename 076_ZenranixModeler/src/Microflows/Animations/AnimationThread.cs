/*
 * Starts a long-running task when constructed that raises Tick, waits 16 ms and repeats without
 * end. This gives the animator a frame clock of roughly sixty frames per second, with Tick raised
 * off the GUI thread.
 */
using System;
using System.Threading.Tasks;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Microflows.Animations
{
    [Service]
    internal class AnimationThread : IAnimationThread, IDisposable
    {
        /// <summary>
        /// FramesPerSecond returns this per-frame delay in milliseconds, and the animator divides
        /// durations by it to count frames.
        /// </summary>
        private const int SIXTY_FRAMES_PER_SECOND = 16;

        public event Action Tick;
        public int FramesPerSecond => SIXTY_FRAMES_PER_SECOND;

        public AnimationThread()
        {
            animationThread = new Task(Run, TaskCreationOptions.LongRunning);
            animationThread.Start();
        }

        private async void Run()
        {
            while (true)
            {
                Tick?.Invoke();
                await Task.Delay(FramesPerSecond);
            }
        }

        public void Dispose()
        {
            animationThread?.Dispose();
        }

        private readonly Task animationThread;
    }
}
