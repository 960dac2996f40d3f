/*
 * Error results carrying an ErrorCode and a message. One shared base stores both, and a
 * non-generic and a generic subclass expose it, each matched by exact type in the IsError checks
 * of RequestResult.
 */
namespace Zenranix.Modeler.Collaboration.Results
{
    // see RequestResult for more details about these non-poly constructions
    internal abstract class ErrorRequestResultBase
    {
        protected ErrorRequestResultBase(ErrorCode errorCode, string errorMessage)
        {
            this.ErrorCode = errorCode;
            this.ErrorMessage = errorMessage;
        }

        public ErrorCode ErrorCode { get; }
        public string ErrorMessage { get; }
    }

    internal class ErrorRequestResult : ErrorRequestResultBase, IRequestResult
    {
        public ErrorRequestResult(ErrorCode errorCode, string errorMessage) : base(errorCode, errorMessage)
        {
        }
    }

    /// <summary>
    /// No value of T is stored, so GetValue throws for this result.
    /// </summary>
    internal class ErrorRequestResult<T> : ErrorRequestResultBase, IRequestResult<T>
    {
        public ErrorRequestResult(ErrorCode errorCode, string errorMessage) : base(errorCode, errorMessage)
        {
        }
    }
}
