/*
 * Result types for a failed request, holding a message and an optional exception. Plain and
 * generic forms share one base.
 */
using System;

namespace Zenranix.Modeler.Collaboration.Results
{
    internal abstract class FailureRequestResultBase
    {
        public string ErrorMessage { get; }

        /// <summary>
        /// May be null, because RequestResult.Failure defaults it to null.
        /// </summary>
        public Exception Exception { get; }

        protected FailureRequestResultBase(string errorMessage, Exception exception)
        {
            ErrorMessage = errorMessage;
            Exception = exception;
        }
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
