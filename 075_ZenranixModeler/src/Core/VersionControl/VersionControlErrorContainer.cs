/*
 * Wraps a VersionControlError with a severity of Info, Warning or Error. The container is built
 * either around an existing error or from a message and details.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl
{
    public enum ErrorSeverity
    {
        Info,
        Warning,
        Error
    }

    public class VersionControlErrorContainer
    {
        public VersionControlErrorContainer(VersionControlError error, ErrorSeverity severity)
        {
            Severity = severity;
            Error = error;
        }

        /// <summary>
        /// Details default to an empty string rather than null. A null message throws
        /// ArgumentNullException from the VersionControlError constructor.
        /// </summary>
        public VersionControlErrorContainer(
            string errorMessage,
            ErrorSeverity severity,
            string errorDetails = "")
        {
            Severity = severity;
            Error = new VersionControlError(errorMessage, errorDetails);
        }

        public VersionControlError Error { get; }
        public ErrorSeverity Severity { get; }
    }
}
