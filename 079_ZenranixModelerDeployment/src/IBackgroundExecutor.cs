using System;

#nullable enable

namespace Zenranix.Modeler.Deployment
{
    /// <summary>
    /// Supplies a generic background execution mechanism, with guarantee of at least
    /// one or both of the onSuccess/onError callbacks running. It additionally supplies
    /// an onFinally callback, which does not distinguish between success and failure.
    ///
    /// For cases where onSuccess/onError depend on the background work, use the generic
    /// overload.
    /// </summary>
    internal interface IBackgroundExecutor
    {
        /// <summary>
        /// Plain work: exactly the callback for its outcome runs, and onFinally runs either way.
        /// </summary>
        void Execute(Action work, Action onSuccess, Action<Exception> onError, Action? onFinally = null);

        /// <summary>
        /// The result of work is handed to onSuccess, so the success path can depend on what was
        /// computed.
        /// </summary>
        void Execute<T>(Func<T> work, Action<T> onSuccess, Action<Exception> onError, Action? onFinally = null);
    }
}
