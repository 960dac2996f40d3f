/*
 * Contract for handling version control errors interactively.
 */
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.Core.VersionControl
{
    public enum ErrorHandlingAdvice
    {
        None,
        PullChanges
    }

    /// <summary>
    /// Each call returns advice on what the caller should do next. PullChanges asks for a pull, and
    /// None asks for nothing more.
    /// </summary>
    public interface IVersionControlErrorManager
    {
        ErrorHandlingAdvice HandleInteractive(VersionControlError error, ErrorSeverity severity);
        ErrorHandlingAdvice HandleErrorInteractive(VersionControlError error);
    }
}
