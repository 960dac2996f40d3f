/*
 * Wraps a version control error together with a severity.
 */
namespace Zenranix.Modeler.VersionControl.Api.Operations.Errors
{
    public enum ErrorSeverity
    {
        Info,
        Warning,
        Error,
        ExternalOperationFailed,
        BackupOperationFailed,
        Silent
    }
    
    public class VersionControlErrorContainer
    {

        public VersionControlErrorContainer(VersionControlError error, ErrorSeverity severity)
        {
            Severity = severity;
            Error = error;
        }

        /// <summary>
        /// Defaults to Info severity and empty, not null, details. The wrapped error gets category
        /// Unspecified, and a null message still throws.
        /// </summary>
        public VersionControlErrorContainer(string errorMessage, ErrorSeverity severity = ErrorSeverity.Info, string errorDetails = "")
        {
            Severity = severity;
            Error = new VersionControlError(errorMessage, errorDetails);
        }
        
        public VersionControlError Error { get; }
        
        public ErrorSeverity Severity { get; }
    }
}
