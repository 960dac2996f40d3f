/*
 * Failure results holding a message and an optional exception. Like the error results, they are
 * split into a non-generic and a generic class over one base, and the IsFailure checks return both
 * fields.
 */
using System;

namespace Zenranix.Modeler.Collaboration.Results
{
    // see RequestResult for more details about these non-poly constructions
    internal abstract class FailureRequestResultBase
    {
        protected FailureRequestResultBase(string errorMessage, Exception exception)
        {
            this.ErrorMessage = errorMessage;
            // This can be null, because RequestResult.Failure passes null when no exception is
            // given.
            this.Exception = exception;
        }

        public string ErrorMessage { get; }
        public Exception Exception { get; }
    }

    internal class FailureRequestResult : FailureRequestResultBase, IRequestResult
    {
        public FailureRequestResult(string errorMessage, Exception exception) : base(errorMessage, exception)
        {
        }
    }

    internal class FailureRequestResult<T> : FailureRequestResultBase, IRequestResult<T>
    {
        public FailureRequestResult(string errorMessage, Exception exception) : base(errorMessage, exception)
        {
        }
    }
}
