/*
 * Contract that sends exception analytics in two forms, Send and ForceSend, plus
 * ForceSendIsRequired, a bool check a caller can consult first.
 */
using System;
using Zenranix.Modeler.Analytics.UA;
using AnalyticsEvent = Zenranix.Modeler.Analytics.UA.ExceptionEvent;

namespace Zenranix.Modeler.Core.View.ExceptionHandling
{
    public interface IOopsCrashAnalyticsEventSender
    {
        void Send(Exception exception, bool exceptionDialogShown); 
        void ForceSend(Exception exception, bool exceptionDialogShown);

        bool ForceSendIsRequired();
    }
}
