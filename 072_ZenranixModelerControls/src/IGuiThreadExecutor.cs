/*
 * Runs actions or functions on the GUI thread, either waiting for a result, without waiting, or as
 * awaitable tasks, one of which can run at low priority.
 */
using System;
using System.Threading.Tasks;

namespace Zenranix.Modeler.Controls;

public interface IGuiThreadExecutor
{
    void Execute(Action action);

    T Execute<T>(Func<T> func);

    void ExecuteAsync(Action action);

    Task ExecuteAsyncAsTask(Action action, bool lowPriority = false);

    Task<T> ExecuteAsyncAsTask<T>(Func<T> func);
}
