/*
 * Returns the whole collected output unchanged, except that carriage returns are removed.
 */
namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitRawReader : GitResponseReader<string>
    {
        protected override string GetResult(int exitCode)
        {
            return GetResponse();
        }
    }
}
