using System;
using System.Threading.Tasks;
using Eto;
using Eto.Forms;

namespace Zenranix.Modeler.UIFramework;

/// <summary>
///     An invokator for the UIFramework.
///     Needed for Mono since the CustomTablePanel is using hacks in its rendering.
///     Technically it manipulates parent objects, which cannot be based in the dispose strategy.
/// </summary>
[Handler(typeof(IHandler))]
class UIFrameworkControlInvoker : Widget
{
    /// <summary>
    /// Invocation goes through the platform handler, so the actual threading behaviour depends on
    /// the platform.
    /// </summary>
    private IHandler Handler => (IHandler)base.Handler;

    public void Invoke(Action action)
    {
        Handler.Invoke(action);
    }

    public Task InvokeAsync(Action action)
    {
        return Handler.InvokeAsync(action);
    }

    public new interface IHandler : Widget.IHandler
    {
        void Invoke(Action action);

        Task InvokeAsync(Action action);
    }
}
