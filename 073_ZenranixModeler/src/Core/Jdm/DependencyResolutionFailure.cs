/*
 * Defines a family of exceptions for dependency synchronization failures: the base adds a Detail
 * string beside the message, and subclasses add the missing dependencies, the unknown hosts, or
 * nothing more, so callers can catch either the base or one specific case.
 */
using System;
using System.Collections.Generic;

namespace Zenranix.Modeler.Core.Jdm
{
    public class DependencySynchronizationException : Exception
    {
        public string Detail { get; }

        public DependencySynchronizationException(string message, string detail) : base(message)
        {
            Detail = detail;
        }
    }

    public class DependencyResolutionFailure : DependencySynchronizationException
    {
        /// <summary>
        /// Each entry is a three-string tuple; the constructor keeps the caller's list by reference
        /// rather than copying it.
        /// </summary>
        public List<Tuple<string, string, string>> MissingDependencies { get; }

        public DependencyResolutionFailure(string message, string detail, List<Tuple<string, string, string>> missingDependencies) : base(message, detail)
        {
            MissingDependencies = missingDependencies;
        }
    }

    public class UnknownHostFailure : DependencySynchronizationException
    {
        /// <summary>
        /// Kept by reference, like MissingDependencies, so later changes to the caller's list show
        /// up here.
        /// </summary>
        public List<string> UnknownHosts { get; }

        public UnknownHostFailure(string message, string detail, List<string> unknownHosts) : base(message, detail)
        {
            UnknownHosts = unknownHosts;
        }
    }

    public class IncorrectRepositoryConfigurationException : DependencySynchronizationException
    {
        public IncorrectRepositoryConfigurationException(string message, string detail) : base(message, detail)
        {
        }
    }

    public class RequiredDependencyResolutionFailure : DependencySynchronizationException
    {
        public RequiredDependencyResolutionFailure(string message, string detail) : base(message, detail)
        {
        }
    }
}
