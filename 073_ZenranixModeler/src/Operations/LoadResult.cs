/*
 * Immutable outcome of a project load: the status, the loaded project if any, and the exception
 * behind an error, all set once in the constructor.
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
