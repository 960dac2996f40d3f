/*
 * Holds an error code and message from the repository service. Extensions parse codes of the form
 * RS followed by digits into ErrorCode values and format a log line.
 */
namespace Zenranix.Modeler.Collaboration
{
	using System.Text.RegularExpressions;
	using Zenranix.Common;
	[UsedImplicitly]
	public class ErrorResponse
	{
		private string errCode;
		private string errMessage;

		[PublicAPI]
		public string ErrorCode
		{
			get => this.errCode;
			[UsedImplicitly]
			set => this.errCode = value;
		}

		[PublicAPI]
		public string ErrorMessage
		{
			get => this.errMessage;
			[UsedImplicitly]
			set => this.errMessage = value;
		}
	}

	public static class ErrorResponseExtensions
	{
		private static readonly Regex errorCodeRegex = new Regex("^RS(?<ErrorCode>\\d+)$", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// A null or empty code gives None. A matching code is cast directly from its number, so
		/// "rs42" gives (ErrorCode)42 even if no member has that value. Anything else, including a
		/// digit string too long for int, gives Unknown.
		/// </summary>
		public static ErrorCode GetErrorCode(this ErrorResponse errorResponse)
		{
			if (string.IsNullOrEmpty(errorResponse.ErrorCode))
			{
				return ErrorCode.None;
			}

			Match match = errorCodeRegex.Match(errorResponse.ErrorCode);
			if (match.Success && match.Groups["ErrorCode"].Success && int.TryParse(match.Groups["ErrorCode"].Value, out var code))
			{
				return (ErrorCode)code;
			}

			return ErrorCode.Unknown;
		}

		public static string GetLogMessage(this ErrorResponse errorResponse)
		{
			return "Message: " + errorResponse.ErrorMessage + ". Code: " + errorResponse.ErrorCode;
		}
	}
}
