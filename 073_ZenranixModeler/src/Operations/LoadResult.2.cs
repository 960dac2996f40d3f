/*
 * Immutable outcome of loading a project: a status plus a project and an exception, either of
 * which the loader may leave null depending on the status.
 */
using System;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Operations
{
    public class LoadResult
    {
        public LoadResult(LoadResultStatus status, IProject project, Exception exception)
        {
            Status = status;
            Project = project;
            Exception = exception;
        }

        public LoadResultStatus Status { get; }
        public IProject Project { get; }
        public Exception Exception { get; }
    }
}
