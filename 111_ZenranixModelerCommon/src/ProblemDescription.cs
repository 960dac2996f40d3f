using System.Collections.Generic;
using Zenranix.Modeler.Internationalization;

namespace Zenranix.Modeler.Common
{
    public class ProblemDescription
    {
        public ProblemDescription(string errorCode, LocalizableString message, string docsUrl = "", Dictionary<string, string> arguments = null)
        {
            ErrorCode = errorCode;
            Message = message;
            DocsUrl = docsUrl;
            Arguments = arguments ?? new Dictionary<string, string>();
        }
        public string ErrorCode { get;  }
        public LocalizableString Message { get; }
        public string DocsUrl { get; }
        /// <summary>
        /// The named values filled into the message (e.g. "NAME"), where the problem takes any.
        /// </summary>
        public Dictionary<string, string> Arguments { get; }
        public override string ToString()
        {
            return $"{ErrorCode} - {Message}";
        }
        /// <summary>
        /// Codes starting with "CI" add nothing to the hash, so such issues hash by message alone,
        /// matching Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return Message.GetHashCode() + (IsUnitTestErrorCode ? 0 : 1000 * ErrorCode.GetHashCode());
        }
        public override bool Equals(object obj)
        {
            var other = obj as ProblemDescription;
            // When both issues' codes start with "CI", only messages are compared and the
            // codes are ignored.
            return other != null && Message == other.Message && ((IsUnitTestErrorCode && other.IsUnitTestErrorCode) || ErrorCode == other.ErrorCode);
        }
        private bool IsUnitTestErrorCode => ErrorCode.StartsWith("CI");
    }
}
