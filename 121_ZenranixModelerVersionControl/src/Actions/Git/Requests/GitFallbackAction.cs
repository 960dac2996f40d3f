/*
 * Runs an ordered chain of alternative requests for the same Git operation and returns the first
 * successful result. An SSH-category error ends the chain at once. Any other error, or a thrown
 * exception, is remembered, and the next request is tried. Subclasses set the chain with
 * PrepareRequestChain before calling ExecuteRequestChain; the list is shared state guarded by a
 * lock.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Actions.Git.Requests
{
    internal abstract class GitFallbackAction<T>
    {
        /// <summary>
        /// Also used as the lock object by both methods.
        /// </summary>
        private readonly List<IGitActionRequest<T>> _requests = new List<IGitActionRequest<T>>();

        /// <summary>
        /// Replaces any earlier chain entirely; the order of the arguments is the order of the
        /// attempts.
        /// </summary>
        protected void PrepareRequestChain(params IGitActionRequest<T>[] requests)
        {
            lock (_requests)
            {
                _requests.Clear();
                _requests.AddRange(requests);
            }
        }

        protected Result<T, VersionControlError> ExecuteRequestChain()
        {
            // Returned unchanged when no request passes CanExecute, even if requests were
            // prepared.
            Result<T, VersionControlError> lastResult = NewResult.Error(new VersionControlError($"Git {GetType().Name} request queue is empty"));

            IList<IGitActionRequest<T>> availableRequests;
            lock (_requests)
            {
                // CanExecute is evaluated while the lock is held, so a CLI request may create its
                // client here. Filtering into a copy lets the loop run outside the lock.
                availableRequests = _requests.Where(r => r.CanExecute).ToList();
            }

            foreach (var request in availableRequests)
            {
                try
                {
                    var result = request.Execute();
                    if (result.IsOk)
                    {
                        // For example, with a chain of CLI then LibGit2Sharp: if the CLI fetch
                        // fails with a non-SSH error, the LibGit2Sharp result is returned when it
                        // succeeds.
                        return result;
                    }

                    // SSH errors are returned as they are, without trying the remaining requests.
                    if (result.ErrorValue.ErrorCategory == VersionControlError.Category.SSH)
                    {
                        return result;
                    }

                    // Only the most recent failure is kept; earlier errors are overwritten.
                    lastResult = result;
                }
                catch (Exception ex)
                {
                    lastResult = NewResult.Error(new VersionControlError(ex));
                }
            }

            return lastResult;
        }
    }
}
