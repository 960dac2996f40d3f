/*
 * Watches git network output for an HTTP 429 response header and turns the command's failure into
 * an error. Once any line has matched, the error is a rate-limit error; otherwise it is built from
 * the exit code and the collected output.
 */
using System.Text.RegularExpressions;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git.CommandLineOutputAnalyzers
{
    internal class GitCommandLineNetworkResponseAnalyzer : CommandLineAnalyzer, IGitCommandLineResponseAnalyzer
    {
        public bool IsRateLimited { get; private set; }
        private readonly Regex rateLimitLineRegex;

        public GitCommandLineNetworkResponseAnalyzer()
        {
            // Matches trace lines such as "Recv header: HTTP/1.1 429 Too Many Requests".
            rateLimitLineRegex = new Regex("Recv header: HTTP.*429");
        }

        public virtual void Analyze(string line)
        {
            AppendLine(line);
            if (string.IsNullOrWhiteSpace(line))
            {
                return;
            }
            
            if (rateLimitLineRegex.Match(line).Success)
            {
                // The flag is never reset, so a single matching line marks the whole run as rate
                // limited.
                IsRateLimited = true;
            }
        }

        public GitCommandLineClientError GetError(int exitCode)
        {
            if (!IsRateLimited)
            {
                return new GitCommandLineClientError(exitCode, Output);
            }

            return new GitCommandLineClientError("The request has been rate limited", VersionControlError.Category.RateLimitedError);
        }
    }
}
