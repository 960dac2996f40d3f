/*
 * Factories and extension queries over a closed set of result classes: success, error, failure and
 * service unavailable. Callers build a result with a factory, then branch with the Is...
 * extensions, which type-test the concrete internal class and return its fields through out
 * parameters. The non-generic and generic families are separate classes, so each check matches
 * only its own family. Conditional returns Success when the condition holds. Otherwise it returns
 * Error built from a non-null errorResponse, or else a Failure with an empty message and no
 * exception.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Collaboration.Results
{
    public static class RequestResult
    {
        // **Success**
        public static IRequestResult Success() => new SuccessRequestResult();

        // **Error specific**
        public static IRequestResult Error(ErrorCode errorCode, string errorMessage = "") =>
            new ErrorRequestResult(errorCode, errorMessage);

        public static IRequestResult Error(ErrorResponse errorResponse) => // ErrorResponse uses ErrorCode string as representation instead of the enum ErrorCode.
            Error(errorResponse.GetErrorCode(), errorResponse.ErrorMessage);

        // **Fail**
        public static IRequestResult Failure(string errorMessage = "", System.Exception exception = null) =>
            new FailureRequestResult(errorMessage, exception);

        /// <summary>
        /// The service name starts the message that IsServiceUnavailable reads back. For example,
        /// "Repository service" yields "Repository service is unavailable".
        /// </summary>
        public static IRequestResult ServiceUnavailable(string serviceName = "") =>
            new ServiceUnavailableResult(serviceName);

        // In some usage level it's good to be able to write code flow friendly
        // like "IRequestResult Foo() => IRequestResult.Conditional(query, errorResponse);" and also
        // "Boolean query() => Foo().IsSuccess() //  possibly need to check Foo().IsError(out rrs, out code) too".
        // **To Success or Error**
        public static IRequestResult Conditional(bool condition, ErrorResponse errorResponse) =>
            condition ? Success() :
            errorResponse != null ? Error(errorResponse) :
            Failure();


        // Extensions

        #region for Success and for Failure
        #region for Void-returning methods (IRequestResult/s)

        public static bool IsSuccess(this IRequestResult result) =>
            result is SuccessRequestResult;

        /// <summary>
        /// Matches only the non-generic ErrorRequestResult. Any other result returns false with
        /// ErrorCode.None and an empty message.
        /// </summary>
        public static bool IsError(this IRequestResult result, out (ErrorCode ErrorCode, string ErrorMessage) error)
        {
            if (result is ErrorRequestResult res)
            {
                error = (res.ErrorCode, res.ErrorMessage);
                return true;
            }

            error = (ErrorCode.None, string.Empty);
            return false;
        }

        /// <summary>
        /// Non-error results give false even when ErrorCode.None is expected:
        /// IsSpecificError(Success(), ErrorCode.None) is false because IsError fails first.
        /// </summary>
        public static bool IsSpecificError(this IRequestResult result, ErrorCode expectedError) =>
            result.IsError(out var error) && error.ErrorCode == expectedError;

        /// <summary>
        /// The exception in the tuple can be null even on a match, since Failure defaults it to
        /// null.
        /// </summary>
        public static bool IsFailure(this IRequestResult result, out (string ErrorMessage, System.Exception Exception) error)
        {
            if (result is FailureRequestResult res)
            {
                error = (res.ErrorMessage, res.Exception);
                return true;
            }

            error = (string.Empty, null);
            return false;
        }

        /// <summary>
        /// Only ServiceUnavailableResult matches. Errors and failures give false here.
        /// </summary>
        public static bool IsServiceUnavailable(this IRequestResult result, out string errorMessage)
        {
            if (result is ServiceUnavailableResult res)
            {
                errorMessage = res.ErrorMessage;
                return true;
            }

            errorMessage = string.Empty;
            return false;
        }

        #endregion

        #region for Value retrieving methods (IRequestResult{T}/s)

        /// <summary>
        /// Wraps the value for later reading through IsSuccess(out value) or GetValue.
        /// </summary>
        public static IRequestResult<T> Success<T>(T value) => new SuccessRequestResult<T>(value);

        // **Error specific**
        public static IRequestResult<T> Error<T>(ErrorCode errorCode, string errorMessage = "") =>
            new ErrorRequestResult<T>(errorCode, errorMessage);

        public static IRequestResult<T> Error<T>(ErrorResponse errorResponse) => // ErrorResponse uses ErrorCode string as representation instead of the enum ErrorCode.
            Error<T>(errorResponse.GetErrorCode(), errorResponse.ErrorMessage);

        // **Fail**
        public static IRequestResult<T> Failure<T>(string errorMessage = "", System.Exception exception = null) =>
            new FailureRequestResult<T>(errorMessage, exception);

        public static IRequestResult<T> ServiceUnavailable<T>(string serviceName = "") =>
            new ServiceUnavailableResult<T>(serviceName);

        // In some usage level it's good to be able to write code flow friendly
        // like "IRequestResult Foo() => IRequestResult.Conditional(query, errorResponse);" and also
        // "Boolean query() => Foo().IsSuccess() //  possibly need to check Foo().IsError(out rrs, out code) too".
        // **To Success or Error**
        public static IRequestResult<T> Conditional<T>(bool condition, T value, ErrorResponse errorResponse) =>
            condition ? Success<T>(value) :
            errorResponse != null ? Error<T>(errorResponse) :
            Failure<T>();

        /// <summary>
        /// Internal shortcut for callers that already know the result succeeded. Any other result,
        /// including errors, throws InvalidOperationException.
        /// </summary>
        internal static T GetValue<T>(this IRequestResult<T> result)
        {
            if (result is SuccessRequestResult<T> s)
            {
                return s.Value;
            }

            throw new System.InvalidOperationException("Result is not successful so it holds no value.");
        }

        public static bool IsSuccess<T>(this IRequestResult<T> result) =>
            result is SuccessRequestResult<T>;

        /// <summary>
        /// A successful result can hold default(T) as well, so test the returned bool rather than
        /// the value.
        /// </summary>
        public static bool IsSuccess<T>(this IRequestResult<T> result, out T value)
        {
            if (result is SuccessRequestResult<T> res)
            {
                value = res.Value;
                return true;
            }

            value = default(T);
            return false;
        }

        /// <summary>
        /// ErrorRequestResult&lt;T&gt; does not derive from ErrorRequestResult, so results carrying
        /// a value need this generic check.
        /// </summary>
        public static bool IsError<T>(this IRequestResult<T> result, out (ErrorCode ErrorCode, string ErrorMessage) error)
        {
            if (result is ErrorRequestResult<T> res)
            {
                error = (res.ErrorCode, res.ErrorMessage);
                return true;
            }

            error = (ErrorCode.None, string.Empty);
            return false;
        }

        public static bool IsSpecificError<T>(this IRequestResult<T> result, ErrorCode expectedError) =>
            result.IsError(out var error) && error.ErrorCode == expectedError;

        public static bool IsFailure<T>(this IRequestResult<T> result, out (string ErrorMessage, System.Exception Exception) error)
        {
            if (result is FailureRequestResult<T> res)
            {
                error = (res.ErrorMessage, res.Exception);
                return true;
            }

            error = (string.Empty, null);
            return false;
        }

        /// <summary>
        /// Errors are tested before failures, and both return only the message. A
        /// ServiceUnavailableResult&lt;T&gt; gives false with an empty message, so check it
        /// separately.
        /// </summary>
        public static bool IsErrorOrFailure<T>(this IRequestResult<T> result, out string message)
        {
            if (result is ErrorRequestResult<T> r)
            {
                message = r.ErrorMessage;
                return true;
            }
            if (result is FailureRequestResult<T> f)
            {
                message = f.ErrorMessage;
                return true;
            }

            message = string.Empty;
            return false;
        }

        public static bool IsServiceUnavailable<T>(this IRequestResult<T> result, out string errorMessage)
        {
            if (result is ServiceUnavailableResult<T> res)
            {
                errorMessage = res.ErrorMessage;
                return true;
            }

            errorMessage = string.Empty;
            return false;
        }

        #endregion
        #endregion
    }
}
