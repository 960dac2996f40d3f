/*
 * Describes a version control failure by message, optional details, optional exception and
 * category. Every constructor chains to the three-argument one, which rejects a null message.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.VersionControl.Api.Operations.Errors 
{
    public class VersionControlError 
    {
        public enum Category 
        {
            Unspecified,
            RemoteChangesError,
            RequestLimitError,
            KeyNotFoundError,
            MergeError,
            NoFastForwardMergeError,
            /// <summary>
            /// Aliases share values: BehindHead equals RemoteChangesError, so the two compare
            /// equal.
            /// </summary>
            BehindHead = RemoteChangesError,
            RateLimitedError = RequestLimitError,
            NotFound = KeyNotFoundError,
            FastForwardError = NoFastForwardMergeError,
            /// <summary>
            /// SSH follows the alias FastForwardError, whose value is 5, so SSH is 6.
            /// </summary>
            SSH,
        }

        /// <summary>
        /// Message and details come from the exception's Message and ToString. A null exception
        /// gives a null message and therefore an ArgumentNullException.
        /// </summary>
        public VersionControlError(Exception exception) : this(exception?.Message, exception?.ToString())
        {
            // Only the two exception constructors keep an exception; the other constructors leave
            // it null.
            Exception = exception;
        }

        public VersionControlError(Exception exception, Category category) : this(exception?.Message, exception?.ToString(), category)
        {
            Exception = exception;
        }

        public VersionControlError(string errorMessage) : this(errorMessage, null, Category.Unspecified)
        {
        }

        public VersionControlError(string errorMessage, Category category) : this(errorMessage, null, category)
        {
        }
        
        /// <summary>
        /// Without a category argument, the category is Unspecified.
        /// </summary>
        public VersionControlError(string errorMessage, string errorDetails) : this(errorMessage, errorDetails, Category.Unspecified)
        {
        }
        
        public VersionControlError(string errorMessage, string errorDetails, Category errorCategory)
        {
            ErrorMessage = errorMessage ?? throw new ArgumentNullException(nameof(errorMessage));
            ErrorDetails = errorDetails;
            ErrorCategory = errorCategory;
        }

        public string ErrorMessage { get; }

        [CanBeNull]
        public Exception Exception { get; }

        [CanBeNull]
        public string ErrorDetails { get; }

        public Category ErrorCategory { get; }
    }
}
