using System.Text.RegularExpressions;
using Zenranix.Modeler.VersionControl.Git.Branches;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitCheckoutReader : GitResponseReader<WorkingBranchRef>
    {
        protected override WorkingBranchRef GetResult(int exitCode)
        {
            var response = GetResponse();
            // Takes the quoted branch name at the end of the output, e.g. "Switched to branch
            // 'dev'" or "Already on 'dev'" gives "dev". A branch that is not a valid working ref
            // makes From throw.
            var match = Regex.Match(response, "(branch|on) '(?<branch>.*)'$");
            if (!match.Success)
            {
                throw new GitReaderException("git branch", response);
            }

            return WorkingBranchRef.From(match.Groups["branch"].Value);
        }
    }
}
