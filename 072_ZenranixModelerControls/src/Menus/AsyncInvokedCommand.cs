using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.ViewModels;

namespace Zenranix.Modeler.Controls.Menus;

/// <summary>
/// Workaround for Eto limitation for menu/button command invocation on specific thread.
/// </summary>
internal class AsyncInvokedCommand : Command
{
    private readonly IDispatcher dispatcher;

    public AsyncInvokedCommand(IDispatcher dispatcher)
    {
        this.dispatcher = dispatcher;
    }

    protected override void OnExecuted(EventArgs e)
    {
        // Handlers run on a later dispatcher turn, so the caller gets control back before any of
        // them runs.
        dispatcher.AsyncInvoke(() => base.OnExecuted(e));
    }
}
