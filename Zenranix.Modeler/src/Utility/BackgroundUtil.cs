using System;
using System.Threading;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Utility
{
    /// <summary>
    /// Runs work on a pool thread and hands its outcome back to the thread that started it: the
    /// callbacks are posted to that thread's synchronization context (the GUI thread's, when the
    /// GUI starts the work; without one they run on the pool thread). Exactly one of the success
    /// and error callbacks runs, then onFinally. An exception with no error callback is thrown
    /// again on the starting thread.
    /// </summary>
    public static class BackgroundUtil
    {
        public static void Do(Action background, Action onMainCallback = null, Action<Exception> onError = null, Action onFinally = null)
        {
            Do(() => { background(); return true; }, onMainCallback == null ? null : (_ => onMainCallback()), onError, onFinally);
        }

        /// <summary>
        /// The same, with only an error callback (the older callers name it onException).
        /// </summary>
        public static void Do(Action background, Action<Exception> onException)
        {
            Do(background, null, onException);
        }

        public static void Do<T>(Func<T> work, Action<T> onSuccess, Action<Exception> onError = null, Action onFinally = null)
        {
            var context = SynchronizationContext.Current;
            Task.Run(() =>
            {
                T result = default;
                Exception failure = null;
                try
                {
                    result = work();
                }
                catch (Exception exception)
                {
                    failure = exception;
                }

                OnStartingThread(context, () =>
                {
                    try
                    {
                        if (failure == null)
                        {
                            onSuccess?.Invoke(result);
                        }
                        else if (onError != null)
                        {
                            onError(failure);
                        }
                        else
                        {
                            throw new InvalidOperationException("Background work failed: " + failure.Message, failure);
                        }
                    }
                    finally
                    {
                        onFinally?.Invoke();
                    }
                });
            });
        }

        private static void OnStartingThread(SynchronizationContext context, Action action)
        {
            if (context == null)
            {
                action();
            }
            else
            {
                context.Post(_ => action(), null);
            }
        }
    }
}
