/*
 * Extension helpers that parse a service error code string into ErrorCode and format errors for
 * logs.
 */
using Zenranix.Modeler.RepositoryService;
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.Collaboration
{
    public static class ErrorResponseExtensions
    {
        /// <summary>
        /// A null or empty code gives None. A case-insensitive "RS" followed only by digits gives
        /// those digits cast to ErrorCode, so "rs42" gives (ErrorCode)42. Anything else, including
        /// digits too large for an int, gives Unknown. The cast does not check whether the value is
        /// a defined member.
        /// </summary>
        public static ErrorCode GetErrorCode(this ErrorResponse errorResponse)
        {
            if (string.IsNullOrEmpty(errorResponse.ErrorCode))
            {
                return ErrorCode.None;
            }

            var match = ErrorCodeRegex.Match(errorResponse.ErrorCode);
            if (match.Success && match.Groups[nameof(ErrorCode)].Success &&
                int.TryParse(match.Groups[nameof(ErrorCode)].Value, out var errorCode))
            {
                return (ErrorCode)errorCode;
            }

            return ErrorCode.Unknown;
        }

        public static string GetLogMessage(this ErrorResponse errorResponse)
        {
            return $"Message: {errorResponse.ErrorMessage}. Code: {errorResponse.ErrorCode}";
        }

        private static readonly Regex ErrorCodeRegex = new Regex(@"^RS(?<ErrorCode>\d+)$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase);
    }
}
