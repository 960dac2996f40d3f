/*
 * Gives every Git request a single entry point: it refuses to run when the request reports it
 * cannot execute, and it turns any exception thrown by the concrete work into an error result.
 * Callers therefore receive a Result instead of an exception.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using System;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests
{
    internal abstract class GitActionRequest<T> : IGitActionRequest<T>
    {
        /// <summary>
        /// Checked first by Execute; subclasses may do setup here, as the CLI base does when it
        /// creates its client.
        /// </summary>
        public abstract bool CanExecute { get; }

        public Result<T, VersionControlError> Execute()
        {
            if (!CanExecute)
            {
                return NewResult.Error(new VersionControlError("The request cannot be executed"));
            }

            try
            {
                return ExecuteRequest();
            }
            catch (Exception ex)
            {
                // Any exception, including ones the concrete request does not handle itself,
                // becomes a VersionControlError built from the exception.
                return NewResult.Error(new VersionControlError(ex));
            }
        }

        protected abstract Result<T, VersionControlError> ExecuteRequest();
    }
}
