/*
 * Collects command output and keeps the git version from the last matching line; Version stays
 * empty if no line matches.
 */
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.VersionControl.Git.CommandLineOutputAnalyzers
{
    public class VersionOutputAnalyzer : CommandLineAnalyzer, ICommandLineAnalyzer
    {
        /// <summary>
        /// Captures at most three numeric parts, so "git version 2.39.2.windows.1" gives "2.39.2".
        /// </summary>
        private static readonly Regex gitVersionRegex = new Regex("git version (?'version'(\\d+\\.)?(\\d+\\.)?(\\*|\\d+))", RegexOptions.Compiled);

        public string Version { get; private set; } = string.Empty;

        public virtual void Analyze(string line)
        {
            AppendLine(line);

            if (string.IsNullOrWhiteSpace(line))
            {
                return;
            }

            var match = gitVersionRegex.Match(line);

            if (match.Success)
            {
                Version = match.Groups["version"].Value;
            }
        }
        
        public GitCommandLineClientError GetError(int exitCode)
        {
            return new GitCommandLineClientError(exitCode, Output);
        }
    }
}
