using System.Text.RegularExpressions;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{

    /// <summary>
    /// Reader for the <see cref="GitCommandLineClient.IsCheckedOutWorkingBranchTracking"/> 
    /// The response it receives that trigger this reader can be something like this:
    /// 
    /// {:{{refs/heads/myBranch-2}}:}{:{{origin/myBranch-2}}:}
    /// 
    /// We are only interested in the remote branch (origin/myBranch-2 in the sample above). So if we can find the placeholders
    /// once we know we are tracking a remote branch. 
    /// </summary>
    internal class GitIsBranchTrackingReader : GitResponseReader<bool>
    {
        protected override bool GetResult(int exitCode)
        {
            var isTrackingRegex = "{:{{([^}]+)}}:}";

            foreach (var commandLine in GetResponseLines())
            {
                // A line with no upstream prints an empty second placeholder. The regex needs one
                // or more non-brace characters inside it, so that line yields only one match.
                var matches = Regex.Matches(commandLine, isTrackingRegex);
                
                // We need to find two matches 
                // $> {:{{refs/heads/myBranch-2}}:} # We find this match for the current branch
                // $>{:{{origin/myBranch-2}}:}      # We find this match for the remote branch
                if (matches.Count == 2)
                {
                    return true;
                }
            }

            return false;
        }

        public override string GetOutputLayoutExtraArguments()
        {
            // Both placeholders are printed for every branch, so the match count alone tells
            // whether the upstream is set.
            return "--format='{:{{%(refname)}}:}{:{{%(upstream:short)}}:}'";
        }
    }
}
