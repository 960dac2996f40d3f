/*
 * Returns only the first line of the output, without its line ending; an empty response gives an
 * empty string.
 */
using System;
using System.Linq;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitOneLineReader : GitResponseReader<string>
    {
        protected override string GetResult(int exitCode)
        {
            var response = GetResponse().Split('\n').ElementAtOrDefault(0) ?? string.Empty;
            
            return response.Trim('\r');
        }
    }
}
