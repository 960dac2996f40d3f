/*
 * Two Oops dialogs share content built by UnhandledExceptionDialogContent. The early variant
 * derives from the plain Eto Dialog, appears in the taskbar and gets no analytics sender, so it
 * never offers "Send report". The regular variant uses DialogBase with the default window style
 * and passes the sender through.
 */
using System;
using Eto.Forms;
using Zenranix.Modeler.Controls.Dialogs;
using Zenranix.Modeler.Controls.Windows;

namespace Zenranix.Modeler.Core.View.ExceptionHandling;

internal class EarlyUnhandledExceptionDialog : Dialog, IWindowProperties
{
    public bool CanBeOwner => true;

    public bool SendAnalyticsEventOnOpen => false;

    public EarlyUnhandledExceptionDialog(Exception exception)
    {
        UnhandledExceptionDialogContent.Init(this, exception, null);
        ShowInTaskbar = true;
    }
}

internal class UnhandledExceptionDialog : DialogBase
{
    public override bool CanBeOwner => true;

    public override bool SendAnalyticsEventOnOpen => false;

    public UnhandledExceptionDialog(Exception exception, IOopsCrashAnalyticsEventSender oopsCrashAnalyticsEventSender)
    {
        Style = "WindowDefaultStyle";
        UnhandledExceptionDialogContent.Init(this, exception, oopsCrashAnalyticsEventSender);
    }
}
