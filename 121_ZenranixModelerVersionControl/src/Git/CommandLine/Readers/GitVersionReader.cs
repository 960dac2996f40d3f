/*
 * Extracts the version from output such as "git version 2.40.1", giving "2.40.1". The text must be
 * on the last line of the output, and output of any other shape throws a GitReaderException.
 */
using System.Text.RegularExpressions;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitVersionReader : GitResponseReader<string>
    {
        protected override string GetResult(int exitCode)
        {
            var response = GetResponse();
            var match = Regex.Match(response, "git version (?<version>.*)$");
            if (!match.Success)
            {
                throw new GitReaderException("git version", response);
            }

            return match.Groups["version"].Value;
        }
    }
}
