/*
 * Collects the settings for one git command through chained calls and turns them into a GitRequest
 * with Build. Only the command name is required up front. Each With, On, To or Is method stores
 * one value and returns the same builder, so the calls can come in any order. Settings never given
 * stay null or empty.
 */
using System.Text;
using Zenranix.Modeler.Core.VersionControl.Operations.Requests;
using Zenranix.Modeler.VersionControl.Git.CommandLine;
using Zenranix.Modeler.VersionControl.Git.CommandLine.Readers;

namespace Zenranix.Modeler.VersionControl.Git.Builders;

internal class GitRequestBuilder<TResponse>
{
    private readonly List<string> extraArguments = new();
    private readonly List<(string Name, string Value)> environment = new();
    /// <summary>
    /// Exit code 0 is accepted from the start. WithAdditionalAcceptedErrorCode only appends, so
    /// codes can repeat and none can be removed.
    /// </summary>
    private readonly List<int> acceptedErrorCodes = [0];

    private string workingDirectory;
    private readonly string command;
    private Uri remoteUri;
    private Action<StringBuilder> extraKeys;
    private IResponseReader<TResponse> reader;
    private IGitProgressTracker progressTracker;
    private bool isAutoTriggeredMode;

    public GitRequestBuilder(string command)
    {
        this.command = command;
    }

    public GitRequestBuilder<TResponse> IsAutoTriggered(bool isAutoTriggered)
    { 
        isAutoTriggeredMode = isAutoTriggered;
        return this;
    }

    public GitRequestBuilder<TResponse> WithEnvironmentVariable(string name, string value)
    {
        environment.Add((name, value));
        return this;
    }

    public GitRequestBuilder<TResponse> WithExtraArguments(string argument)
    {
        // Null, empty or whitespace-only arguments are dropped, so callers can pass optional
        // arguments without checking them first.
        if (!string.IsNullOrWhiteSpace(argument))
        {
            extraArguments.Add(argument);
        }

        return this;
    }

    public GitRequestBuilder<TResponse> OnRepository(string workingDirectory)
    {
        this.workingDirectory = workingDirectory;
        return this;
    }

    public GitRequestBuilder<TResponse> WithAdditionalAcceptedErrorCode(int errorCode)
    {
        acceptedErrorCodes.Add(errorCode);
        return this;
    }

    public GitRequestBuilder<TResponse> ToRemote(Uri? remoteUri)
    {
        this.remoteUri = remoteUri;
        return this;
    }

    public GitRequestBuilder<TResponse> WithProgressTracker(IGitProgressTracker? progressTracker)
    {
        this.progressTracker = progressTracker;
        return this;
    }

    public GitRequestBuilder<TResponse> WithExtraKeys(Action<StringBuilder> extraKeys)
    {
        this.extraKeys = extraKeys;
        return this;
    }

    public GitRequestBuilder<TResponse> WithResponseReader(IResponseReader<TResponse> reader)
    {
        this.reader = reader;
        return this;
    }

    /// <summary>
    /// The request receives these list instances themselves, not copies, so calls made on this
    /// builder after Build still change the lists the built request sees.
    /// </summary>
    public GitRequest<TResponse> Build() => new(
        command,
        workingDirectory,
        remoteUri,
        extraKeys,
        environment,
        extraArguments,
        isAutoTriggeredMode,
        reader,
        acceptedErrorCodes,
        progressTracker);
}
