/*
 * Runs the git executable as a child process for a GitRequest and turns its exit code and output
 * into a typed Result. Run picks the path: a request with no RemoteUri in a repository not
 * configured as blobless goes straight to Call with the request's own command and environment.
 * Otherwise CallRemote resolves a remote URI, injects credentials as config arguments plus an
 * environment variable, and then hands off to Call. Call builds the start info, feeds every output
 * line to an analyzer, the request's reader, progress tracker and trace log, waits for exit and
 * matches the exit code against the request's accepted codes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using Zenranix.Common;
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using Zenranix.Modeler.VersionControl.Git.CommandLine;

namespace Zenranix.Modeler.VersionControl.Git
{
    internal class GitProcessRunner
    {
        private readonly IGitAuthenticationManager gitAuthenticationManager;
        private readonly IRootContext rootContext;
        private readonly ILogger logger;

        /// <summary>
        /// gitLocation is the path of the git executable that every process started here runs.
        /// </summary>
        public GitProcessRunner(string gitLocation,
            IGitAuthenticationManager gitAuthenticationManager,
            ILogManager logManager, IRootContext rootContext)
        {
            GitLocation = gitLocation;
            this.gitAuthenticationManager = gitAuthenticationManager;
            this.rootContext = rootContext;
            logger = logManager.GetCurrentClassLogger();
        }

        public string GitLocation { get; }

        /// <summary>
        /// Run the git process with the pre-defined command
        /// </summary>
        /// <param name="request">See <see cref="GitRequest" /></param>
        public Result<TResponse, GitCommandLineClientError> Run<TResponse>(GitRequest<TResponse> request)
        {
            // In a blobless repository even requests without a RemoteUri go through CallRemote,
            // which gives them credentials for the configured remote URI but keeps local output
            // analysis.
            return request.RemoteUri == null && !IsBlobless()
                ? Call(request.Command, request.EnvironmentVariables, false, request)
                : CallRemote(request);
        }

        private bool IsBlobless()
        {
            // A missing or unreadable clone-type property counts as not blobless.
            return rootContext.TryGet((PropertySelector)"version-control.clone-type", out GitRepositoryCloneType repositoryCloneType) &&
                   repositoryCloneType == GitRepositoryCloneType.Blobless;
        }

        private Result<Uri, GitCommandLineClientError> RetrieveUri()
        {
            if (rootContext.TryGet((PropertySelector)"version-control.remote-uri", out Uri uri))
            {
                return NewResult.Ok(uri);
            }

            return NewResult.Error(new GitCommandLineClientError("Unable to retrieve remote uri for git command."));
        }

        private Result<TResponse, GitCommandLineClientError> CallRemote<TResponse>(GitRequest<TResponse> request)
        {
            StringBuilder argsBuilder = new();
            // Capacity one because HandleGitCredentials adds at most the password variable;
            // request.EnvironmentVariables is not used on this path.
            List<(string, string)> environmentVariables = new(1);
            bool networkResponseAnalysis = true;
            Uri remoteUri = request.RemoteUri;

            // No explicit remote means the command itself is local, so the configured remote URI
            // only supplies credentials and network analysis stays off.
            if (remoteUri == null)
            {
                networkResponseAnalysis = false;
                Result<Uri, GitCommandLineClientError> result = RetrieveUri();
                if (result.IsError)
                {
                    LoggerUtil.Error(logger, $"Git call remote error\nrequest : {request}\nerror:\n{result.ErrorValue}\n");
                    return NewResult.Error(result.ErrorValue);
                }

                remoteUri = result.OkValue;
            }

            // Order matters: the -c options and any AppendKeys text must come before the git
            // subcommand, so they are written before request.Command.
            HandleGitCredentials(remoteUri, argsBuilder, environmentVariables, request.IsSilent);

            request.AppendKeys?.Invoke(argsBuilder);

            argsBuilder.Append(request.Command);
            string args = argsBuilder.ToString();

            return Call(args, environmentVariables, networkResponseAnalysis, request);
        }

        private Result<TResponse, GitCommandLineClientError> Call<TResponse>(string arguments,
            IEnumerable<(string, string)> environment, bool networkResponseAnalysis, GitRequest<TResponse> request)
        {
            // Extra arguments go after the command; if they are empty or whitespace no trailing
            // space is added.
            string additionalArguments = string.Join(" ", request.ExtraArguments).Trim();
            string commandLineArguments = string.IsNullOrWhiteSpace(additionalArguments) ? arguments : $"{arguments} {additionalArguments}";
            ProcessStartInfo processStartInfo = GitProcessStartInfo(commandLineArguments, environment, request.WorkingDirectory, networkResponseAnalysis);

            IGitCommandLineResponseAnalyzer analyzer = networkResponseAnalysis
                ? new CommandLineOutputAnalyzers.GitCommandLineNetworkResponseAnalyzer()
                : new GitCommandLineLocalResponseAnalyzer();

            try
            {
                using Process gitProcess = new();
                gitProcess.StartInfo = processStartInfo;

                LoggerUtil.Trace(logger, $"Git process started.\ncommand used: {commandLineArguments}\nprocess output:");

                // These handlers run as lines arrive; at end of stream a.Data is null, which the
                // analyzer, reader and tracker also receive and the log replaces with an empty
                // string. Both streams pass true to the reader, so it cannot tell them apart.
                gitProcess.OutputDataReceived += (s, a) =>
                {
                    analyzer.Analyze(a.Data);
                    request.Reader?.Handle(a.Data, true);
                    request.GitProgressTracker?.HandleProgress(Localizations.NotI18n(a.Data));
                    LoggerUtil.Trace(logger, a.Data ?? "");
                };
                gitProcess.ErrorDataReceived += (s, a) =>
                {
                    analyzer.Analyze(a.Data);
                    request.Reader?.Handle(a.Data, true);
                    request.GitProgressTracker?.HandleProgress(Localizations.NotI18n(a.Data));
                    LoggerUtil.Trace(logger, a.Data ?? "");
                };

                if (!gitProcess.Start())
                {
                    LoggerUtil.Trace(logger, "Git process failed to started.");
                    return NewResult.Error(new GitCommandLineClientError("Failed to start git process"));
                }

                // Asynchronous reads may only begin after Start; WaitForExit without a timeout
                // also waits for both redirected streams to finish, so analyzer.Output is complete
                // below.
                gitProcess.BeginErrorReadLine();
                gitProcess.BeginOutputReadLine();
                gitProcess.WaitForExit();

                int errorCode = gitProcess.ExitCode;

                // Success is decided only by membership: if AcceptedErrorCode holds 0 and 1, exit
                // code 1 succeeds too. Without a reader the result is Ok with the default value of
                // TResponse.
                if (request.AcceptedErrorCode.Contains(errorCode))
                {
                    LoggerUtil.Trace(logger, $"Git process completed successfully.\n");
                    return request.Reader?.Read(request.WorkingDirectory, errorCode) ?? NewResult.Ok(default(TResponse));
                }

                LoggerUtil.Trace(logger, "Git process failed.\n");
                LoggerUtil.Error(logger, $"Git process failed.\ncommand used: {commandLineArguments}.\nprocess output:\n{analyzer.Output}\n");
                // The analyzer maps the exit code together with the output it collected to a
                // specific error.
                return NewResult.Error(analyzer.GetError(errorCode));
            }
            catch (Exception ex)
            {
                // Any exception while starting, reading or waiting becomes an error result instead
                // of propagating.
                LoggerUtil.ErrorException(logger, $"An error has occurred when running git process with the following command: {commandLineArguments}", ex);
                return NewResult.Error(new GitCommandLineClientError(ex));
            }
        }

        private ProcessStartInfo GitProcessStartInfo(string arguments, IEnumerable<(string, string)> environment, string workingDirectory, bool networkResponseAnalysis)
        {
            ProcessStartInfo gitProcessStartInfo = new(GitLocation)
            {
                Arguments = arguments,
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardError = true,
                RedirectStandardOutput = true,
                WorkingDirectory = workingDirectory,
                StandardOutputEncoding = Encoding.UTF8
            };

            // Prompts are disabled because the process has no window or input, so git and the
            // credential manager fail instead of waiting forever.
            gitProcessStartInfo.EnvironmentVariables["GIT_TERMINAL_PROMPT"] = "0";
            gitProcessStartInfo.EnvironmentVariables["GCM_INTERACTIVE"] = "never";

            if (networkResponseAnalysis)
            {
                // Verbose HTTP and trace output is what the network analyzer inspects to classify
                // failures.
                gitProcessStartInfo.EnvironmentVariables["GIT_CURL_VERBOSE"] = "1";
                gitProcessStartInfo.EnvironmentVariables["GIT_TRACE"] = "1";
            }

            // Entries from the caller are applied last, so they override the defaults set above
            // when the key is the same.
            foreach ((string key, string value) in environment)
            {
                gitProcessStartInfo.EnvironmentVariables[key] = value;
            }

            return gitProcessStartInfo;
        }

        private void HandleGitCredentials(Uri remoteUri, StringBuilder gitProcessArgsBuilder, List<(string, string)> gitProcessEnv, bool isSilentRetrieval)
        {
            // Without a credential nothing is added and git falls back to its own configuration,
            // still non-interactive.
            Option<System.Net.NetworkCredential> credential = gitAuthenticationManager.TryGetCredential(remoteUri, isSilentRetrieval);
            if (!credential.TryGetValue(out System.Net.NetworkCredential networkCredential))
            {
                return;
            }

            // The empty credential.helper resets any configured helpers; then an inline shell
            // helper answers only the get action by printing the password from MX_GIT_PASSWORD, so
            // the password never appears in the arguments or the logged command line.
            gitProcessArgsBuilder.AppendFormat("-c credential.helper=\"\" -c credential.username=\"{0}\" -c credential.helper=\"!f() {{ test \\\"$1\\\" = get && echo \\\"password=$MX_GIT_PASSWORD\\\"; }}; f\" ", EscapeQuotedArgumentValue(networkCredential.UserName));
            gitProcessEnv.Add(("MX_GIT_PASSWORD", networkCredential.Password));
        }

        /// <summary>
        /// Escapes a value placed inside double quotes on a Windows-style command line: backslashes
        /// are doubled only before a quote or at the end, and each quote gets one more backslash.
        /// Example: a\"b becomes a\\\"b, ab\ becomes ab\\, and a\b stays a\b. Null or empty input
        /// is returned unchanged.
        /// </summary>
        private static string EscapeQuotedArgumentValue(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder escaped = new();
            int backslashes = 0;
            foreach (char character in value)
            {
                if (character == '\\')
                {
                    // Backslashes are counted instead of written, because how many to emit depends
                    // on the character that follows them.
                    backslashes++;
                    continue;
                }

                if (character == '"')
                {
                    escaped.Append('\\', backslashes * 2 + 1);
                }
                else
                {
                    escaped.Append('\\', backslashes);
                }

                escaped.Append(character);
                backslashes = 0;
            }

            // Trailing backslashes are doubled so they do not escape the closing quote that
            // follows the value.
            escaped.Append('\\', backslashes * 2);
            return escaped.ToString();
        }
    }
}
