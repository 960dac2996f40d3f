/*
 * Holds everything needed to run one git command: the working directory, an optional remote, extra
 * keys and arguments, environment variables, accepted exit codes, the reader for its output and an
 * optional progress tracker. Every value comes in through the constructor and is exposed
 * read-only. The collections passed in can still be changed by whoever else holds them.
 */
using System.Text;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Git.CommandLine.Readers;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine;

internal class GitRequest<TResponse>
{
    public GitRequest(
        string command,
        string workingDirectory,
        Uri? remoteUri,
        Action<StringBuilder>? appendKeys,
        IEnumerable<(string Name, string Value)> environmentVariables,
        IEnumerable<string> extraArguments,
        bool isAutoTriggeredMode,
        IResponseReader<TResponse> reader,
        List<int> acceptedErrorCode,
        IGitProgressTracker? gitProgressTracker)
    { 
        Command = command;
        WorkingDirectory = workingDirectory;
        RemoteUri = remoteUri;
        AppendKeys = appendKeys;
        EnvironmentVariables = environmentVariables;
        Reader = reader;
        ExtraArguments = extraArguments;
        // The auto-triggered flag set through the builder is exposed here as IsSilent.
        IsSilent = isAutoTriggeredMode;
        AcceptedErrorCode = acceptedErrorCode;
        GitProgressTracker = gitProgressTracker;
    }

    public string Command { get; }

    public string WorkingDirectory { get; }

    public Uri RemoteUri { get; }

    public Action<StringBuilder>? AppendKeys { get; }

    public IEnumerable<(string Name, string Value)> EnvironmentVariables { get; }

    public IEnumerable<string> ExtraArguments { get; }

    public bool IsSilent { get; }
        
    public IResponseReader<TResponse> Reader { get; }

    public List<int> AcceptedErrorCode { get; }

    public IGitProgressTracker GitProgressTracker { get; }
}
