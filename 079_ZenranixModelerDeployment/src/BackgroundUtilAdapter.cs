/*
 * Implements IBackgroundExecutor by passing both the plain and the result-returning overloads
 * unchanged to BackgroundUtil.Do, so callers can depend on the interface instead of the static
 * helper.
 */
using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Deployment;

[Service(typeof(IBackgroundExecutor))]
class BackgroundUtilAdapter : IBackgroundExecutor
{
    public void Execute(Action work, Action onSuccess, Action<Exception> onError, Action onFinally = null)
    {
        BackgroundUtil.Do(work, onSuccess, onError, onFinally);
    }

    public void Execute<T>(Func<T> work, Action<T> onSuccess, Action<Exception> onError, Action onFinally = null)
    {
        BackgroundUtil.Do(work, onSuccess, onError, onFinally);
    }
}
