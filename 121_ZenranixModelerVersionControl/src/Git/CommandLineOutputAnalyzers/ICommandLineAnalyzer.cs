/*
 * Takes output lines through Analyze, exposes Output, and maps an exit code to a
 * GitCommandLineClientError.
 */
namespace Zenranix.Modeler.VersionControl.Git.CommandLineOutputAnalyzers
{
    public interface ICommandLineAnalyzer
    {
        void Analyze(string line);
        string Output { get; }
        GitCommandLineClientError GetError(int exitCode);
    }
}
