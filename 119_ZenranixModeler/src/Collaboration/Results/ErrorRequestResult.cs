/*
 * Result types for a request answered with an error code and message. Plain and generic forms
 * share one base that stores both values.
 */
namespace Zenranix.Modeler.Collaboration.Results
{
    internal abstract class ErrorRequestResultBase
    {
        public ErrorCode ErrorCode { get; }

        public string ErrorMessage { get; }

        protected ErrorRequestResultBase(ErrorCode errorCode, string errorMessage)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }
    }

    internal class ErrorRequestResult : ErrorRequestResultBase, IRequestResult
    {
        public ErrorRequestResult(ErrorCode errorCode, string errorMessage) : base(errorCode, errorMessage)
        {
        }
    }

    /// <summary>
    /// T only lets the type fit IRequestResult&lt;T&gt;. No value is stored.
    /// </summary>
    internal class ErrorRequestResult<T> : ErrorRequestResultBase, IRequestResult<T>
    {
        public ErrorRequestResult(ErrorCode errorCode, string errorMessage) : base(errorCode, errorMessage)
        {
        }
    }
}
