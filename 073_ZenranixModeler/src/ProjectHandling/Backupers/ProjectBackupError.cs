/*
 * Describes a failed backup with a required message, optional details and, when built from an
 * exception, that exception itself.
 */
using System;
using Zenranix.Common;

namespace Zenranix.Modeler.ProjectHandling.Backupers
{
    public class ProjectBackupError 
    {
        /// <summary>
        /// Message and ToString() come from the exception; passing null yields a null message,
        /// which the chained constructor rejects.
        /// </summary>
        public ProjectBackupError(Exception exception) : this(exception?.Message, exception?.ToString())
        {
            Exception = exception;
        }

        public ProjectBackupError(string errorMessage) : this(errorMessage, string.Empty)
        {
        }

        public ProjectBackupError(string errorMessage, string errorDetails)
        {
            ErrorMessage = errorMessage ?? throw new ArgumentNullException("errorMessage");
            ErrorDetails = errorDetails;
        }

        public string ErrorMessage { get; }

        [CanBeNull]
        public Exception Exception { get; }

        [CanBeNull]
        public string ErrorDetails { get; }
    }
}
