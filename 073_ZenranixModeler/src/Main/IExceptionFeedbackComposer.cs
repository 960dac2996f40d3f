/*
 * Takes a description together with an exception to send, and returns a bool from Send.
 */
using System;

namespace Zenranix.Modeler.Main
{
    public interface IExceptionFeedbackComposer
    {
        bool Send(string description, Exception exception);
    }
}
