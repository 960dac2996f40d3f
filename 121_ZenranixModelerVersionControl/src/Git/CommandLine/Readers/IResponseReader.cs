/*
 * Readers receive command output line by line through Handle; the generic form builds a typed
 * result from the working directory and exit code.
 */
using Zenranix.Common;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal interface IResponseReader
    {
        void Handle(string line, bool addNewLine = true);
        string GetOutputLayoutExtraArguments();
    }

    internal interface IResponseReader<T> : IResponseReader
    {
        Result<T, GitCommandLineClientError> Read(string workingDirectory, int exitCode);
    }
}
