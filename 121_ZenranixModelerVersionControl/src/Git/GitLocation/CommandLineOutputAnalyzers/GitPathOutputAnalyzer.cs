/*
 * Keeps each non-blank line of shell output for logging and error reports, and takes the text from
 * the first '/' onward as a path. For example, "git is /usr/bin/git" yields "/usr/bin/git". Lines
 * without '/' are kept in Output only.
 */
using System.Text;
using Zenranix.Modeler.VersionControl.Git.CommandLineOutputAnalyzers;

namespace Zenranix.Modeler.VersionControl.Git.GitLocation.CommandLineOutputAnalyzers;

public class GitPathOutputAnalyzer : ICommandLineAnalyzer
{
    private readonly StringBuilder output = new();

    public GitPathOutputAnalyzer()
    {
        Paths = new List<string>();
    }
        
    public void Analyze(string? line)
    {
        if (string.IsNullOrWhiteSpace(line))
        {
            return;
        }
            
        output.AppendLine(line);

        var pathStartIndex = line.IndexOf('/');
        if (pathStartIndex >= 0)
        {
            Paths.Add(line[pathStartIndex..]);
        }
    }

    public string Output => output.ToString();
    public IList<string> Paths { get; }

    public GitCommandLineClientError GetError(int exitCode)
    {
        return new GitCommandLineClientError(exitCode, Output);
    }
}
