/*
 * Pairs a version control error with a severity of Info, Warning or Error for reporting.
 */
using Zenranix.Modeler.Core.VersionControl.Operations.Errors;

namespace Zenranix.Modeler.VersionControl {
    public enum ErrorSeverity {
        Info,
        Warning,
        Error
    }

    public class VersionControlErrorContainer {
        public VersionControlErrorContainer(VersionControlError error, ErrorSeverity severity) {
            Severity = severity;
            Error = error;
        }

        /// <summary>
        /// Builds the error from a message and optional details, which default to an empty string.
        /// </summary>
        public VersionControlErrorContainer(string errorMessage, ErrorSeverity severity, string errorDetails = "") {
            Severity = severity;
            Error = new VersionControlError(
                message: errorMessage,
                details: errorDetails
            );
        }

        public VersionControlError Error { get; }
        public ErrorSeverity Severity { get; }
    }
}
