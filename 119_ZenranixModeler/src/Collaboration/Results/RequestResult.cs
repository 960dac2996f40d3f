/*
 * Creates and inspects request outcomes. Factory methods build one of four internal result kinds:
 * success, error, failure or service unavailable. Extension methods recognise a kind by testing
 * the concrete type and unpack its fields through out parameters. The plain and generic halves
 * mirror each other, and only the generic success carries a value. An IRequestResult implemented
 * by any other type matches none of the checks.
 */
using System;
using Zenranix.Modeler.RepositoryService;

namespace Zenranix.Modeler.Collaboration.Results
{
    public static class RequestResult
    {
        #region Plain

        public static IRequestResult Success()
        {
            return new SuccessRequestResult();
        }

        /// <summary>
        /// The message defaults to empty rather than null.
        /// </summary>
        public static IRequestResult Error(ErrorCode errorCode, string errorMessage = "")
        {
            return new ErrorRequestResult(errorCode, errorMessage);
        }

        /// <summary>
        /// Expects a non-null response. It maps the response's code through GetErrorCode and keeps
        /// its message.
        /// </summary>
        public static IRequestResult Error(ErrorResponse errorResponse)
        {
            return Error(errorResponse.GetErrorCode(), errorResponse.ErrorMessage);
        }

        public static IRequestResult Failure(string errorMessage = "", Exception exception = null)
        {
            return new FailureRequestResult(errorMessage, exception);
        }

        /// <summary>
        /// The name feeds the result's message. For example, "Storage" gives "Storage is
        /// unavailable", while the empty default gives " is unavailable".
        /// </summary>
        public static IRequestResult ServiceUnavailable(string serviceName = "")
        {
            return new ServiceUnavailableResult(serviceName);
        }

        /// <summary>
        /// A true condition always wins, even when a response is given. Otherwise the result is an
        /// error built from the response, or, with no response, a failure that has an empty message
        /// and no exception. For example, (false, null) gives Failure.
        /// </summary>
        public static IRequestResult Conditional(bool condition, ErrorResponse errorResponse)
        {
            if (condition)
                return Success();

            if (errorResponse != null)
                return Error(errorResponse);

            return Failure();
        }

        #region Check

        /// <summary>
        /// Only the plain success type matches. SuccessRequestResult&lt;T&gt; is a separate class.
        /// </summary>
        public static bool IsSuccess(this IRequestResult result)
        {
            return result is SuccessRequestResult;
        }

        /// <summary>
        /// For non-error results the out value is (ErrorCode.None, empty string), so the return
        /// value, not the code, tells the cases apart.
        /// </summary>
        public static bool IsError(this IRequestResult result, out (ErrorCode ErrorCode, string ErrorMessage) error)
        {
            if (result is ErrorRequestResult concreteResult)
            {
                error = (concreteResult.ErrorCode, concreteResult.ErrorMessage);
                return true;
            }

            error = (ErrorCode.None, string.Empty);
            return false;
        }

        /// <summary>
        /// Gives false for any non-error result, even when expectedError is ErrorCode.None, because
        /// IsError returns false first.
        /// </summary>
        public static bool IsSpecificError(this IRequestResult result, ErrorCode expectedError)
        {
            return result.IsError(out var error) && error.ErrorCode == expectedError;
        }

        /// <summary>
        /// Even when this returns true, the Exception may be null, since Failure defaults it.
        /// </summary>
        public static bool IsFailure(this IRequestResult result, out (string ErrorMessage, Exception Exception) error)
        {
            if (result is FailureRequestResult concreteResult)
            {
                error = (concreteResult.ErrorMessage, concreteResult.Exception);
                return true;
            }

            error = (string.Empty, null);
            return false;
        }

        /// <summary>
        /// The message comes from the result's computed ErrorMessage, for example "Storage is
        /// unavailable".
        /// </summary>
        public static bool IsServiceUnavailable(this IRequestResult result, out string errorMessage)
        {
            if (result is ServiceUnavailableResult concreteResult)
            {
                errorMessage = concreteResult.ErrorMessage;
                return true;
            }

            errorMessage = string.Empty;
            return false;
        }

        #endregion

        #endregion

        #region Generic

        public static IRequestResult<T> Success<T>(T value)
        {
            return new SuccessRequestResult<T>(value);
        }

        public static IRequestResult<T> Error<T>(ErrorCode errorCode, string errorMessage = "")
        {
            return new ErrorRequestResult<T>(errorCode, errorMessage);
        }

        public static IRequestResult<T> Error<T>(ErrorResponse errorResponse)
        {
            return Error<T>(errorResponse.GetErrorCode(), errorResponse.ErrorMessage);
        }

        public static IRequestResult<T> Failure<T>(string errorMessage = "", Exception exception = null)
        {
            return new FailureRequestResult<T>(errorMessage, exception);
        }

        public static IRequestResult<T> ServiceUnavailable<T>(string serviceName = "")
        {
            return new ServiceUnavailableResult<T>(serviceName);
        }

        /// <summary>
        /// The value is kept only when the condition holds. Otherwise it is discarded and the
        /// error-or-failure choice matches the plain overload.
        /// </summary>
        public static IRequestResult<T> Conditional<T>(bool condition, T value, ErrorResponse errorResponse)
        {
            if (condition)
                return Success(value);

            if (errorResponse != null)
                return Error<T>(errorResponse);

            return Failure<T>();
        }

        #region Check

        /// <summary>
        /// Throws InvalidOperationException for every non-success result. The IsSuccess overload
        /// with an out value reports the same case without throwing.
        /// </summary>
        internal static T GetValue<T>(this IRequestResult<T> result)
        {
            if (result is SuccessRequestResult<T> concreteResult)
            {
                return concreteResult.Value;
            }

            throw new InvalidOperationException("Result is not successful so it holds no value.");
        }

        public static bool IsSuccess<T>(this IRequestResult<T> result)
        {
            return result is SuccessRequestResult<T>;
        }

        /// <summary>
        /// On false, value is default(T), such as null or 0. That cannot be told apart from a
        /// successful default, so rely on the return value.
        /// </summary>
        public static bool IsSuccess<T>(this IRequestResult<T> result, out T value)
        {
            if (result is SuccessRequestResult<T> concreteResult)
            {
                value = concreteResult.Value;
                return true;
            }

            value = default;
            return false;
        }

        public static bool IsError<T>(this IRequestResult<T> result, out (ErrorCode ErrorCode, string ErrorMessage) error)
        {
            if (result is ErrorRequestResult<T> concreteResult)
            {
                error = (concreteResult.ErrorCode, concreteResult.ErrorMessage);
                return true;
            }

            error = (ErrorCode.None, string.Empty);
            return false;
        }

        public static bool IsSpecificError<T>(this IRequestResult<T> result, ErrorCode expectedError)
        {
            return result.IsError(out var error) && error.ErrorCode == expectedError;
        }

        public static bool IsFailure<T>(this IRequestResult<T> result, out (string ErrorMessage, Exception Exception) error)
        {
            if (result is FailureRequestResult<T> concreteResult)
            {
                error = (concreteResult.ErrorMessage, concreteResult.Exception);
                return true;
            }

            error = (string.Empty, null);
            return false;
        }

        /// <summary>
        /// Treats the error and failure kinds alike and returns only their message. Success and
        /// service-unavailable results give false and an empty string.
        /// </summary>
        public static bool IsErrorOrFailure<T>(this IRequestResult<T> result, out string message)
        {
            switch (result)
            {
                case ErrorRequestResult<T> concreteErrorResult:
                    message = concreteErrorResult.ErrorMessage;
                    return true;
                case FailureRequestResult<T> concreteFailureResult:
                    message = concreteFailureResult.ErrorMessage;
                    return true;
                default:
                    message = string.Empty;
                    return false;
            }
        }

        /// <summary>
        /// Generic counterpart of the plain check. It matches only
        /// ServiceUnavailableResult&lt;T&gt;.
        /// </summary>
        public static bool IsServiceUnavailable<T>(this IRequestResult<T> result, out string errorMessage)
        {
            if (result is ServiceUnavailableResult<T> concreteResult)
            {
                errorMessage = concreteResult.ErrorMessage;
                return true;
            }

            errorMessage = string.Empty;
            return false;
        }

        #endregion

        #endregion
    }
}
