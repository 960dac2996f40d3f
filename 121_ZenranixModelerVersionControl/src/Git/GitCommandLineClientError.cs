using System;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git
{
    /// <summary>
    /// Error of a git command-line call: a message, optional details and, when the process ran,
    /// its exit code. Downcast hands it on as the API's VersionControlError.
    /// </summary>
    public class GitCommandLineClientError : VersionControlError
    {
        public GitCommandLineClientError(string errorMessage) : base(errorMessage)
        {
        }

        public GitCommandLineClientError(string errorMessage, Category category) : base(errorMessage, category)
        {
        }

        public GitCommandLineClientError(Exception exception) : base(exception)
        {
        }

        /// <summary>
        /// The process output is the message; the details name the exit code.
        /// </summary>
        public GitCommandLineClientError(int exitCode, string output)
            : base(output ?? string.Empty, $"git exited with code {exitCode}")
        {
            ExitCode = exitCode;
        }

        public Option<int> ExitCode { get; }

        public VersionControlError Downcast() => this;

        public override string ToString() => ErrorDetails == null ? ErrorMessage : $"{ErrorMessage}\n{ErrorDetails}";
    }
}
