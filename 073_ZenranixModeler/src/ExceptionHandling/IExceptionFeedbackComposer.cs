/*
 * Declares Send, which takes a description, an exception and a Guid and returns a bool.
 */
using System;

namespace Zenranix.Modeler.ExceptionHandling
{
    public interface IExceptionFeedbackComposer
    {
        bool Send(string description, Exception exception, Guid oopsId);
    }
}
