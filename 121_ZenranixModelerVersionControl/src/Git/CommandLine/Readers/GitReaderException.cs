/*
 * Exception for git output that can't be parsed. Error is set only by the constructor that takes a
 * client error; when it is null, Read builds an error from the exception itself.
 */
using System;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    public class GitReaderException : System.Exception
    {
        public GitCommandLineClientError? Error { get; }

        public GitReaderException(string expected, string source) : base($"Unable to extract '{expected}' from '{source}'")
        {
        }

        public GitReaderException(GitCommandLineClientError error) : base(error.ToString())
        {
            Error = error;
        }
    }
}
