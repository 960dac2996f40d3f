/*
 * Same three members as ICommandLineAnalyzer: lines go in, Output comes out, and an exit code maps
 * to an error.
 */
namespace Zenranix.Modeler.VersionControl.Git
{
    internal interface IGitCommandLineResponseAnalyzer
    {
        string Output { get; }
        void Analyze(string line);
        GitCommandLineClientError GetError(int exitCode);
    }
}
