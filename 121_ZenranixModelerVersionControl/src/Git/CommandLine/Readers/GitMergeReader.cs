/*
 * Classifies the output and exit code of a git merge as a GitMergeStatus, or throws a
 * GitReaderException that Read turns into an error result.
 */
using System;
using Zenranix.Modeler.VersionControl.Api.Merge;
using Zenranix.Modeler.VersionControl.Api.Operations.Errors;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitMergeReader : GitResponseReader<GitMergeStatus>
    {
        const string CONFLICT_CONTENT = "CONFLICT (content)";
        const string NO_FF_CONTENT = "Diverging branches can't be fast-forwarded";
        const string FF_CONTENT = "Fast-forward";

        protected override GitMergeStatus GetResult(int exitCode)
        {
            var response = GetResponse();
            // This check comes first: a refused fast-forward with exit code 128 becomes an error
            // that carries the fast-forward category.
            if (response.Contains(NO_FF_CONTENT, StringComparison.CurrentCultureIgnoreCase) && exitCode == 128)
            {
                throw new GitReaderException(new GitCommandLineClientError(NO_FF_CONTENT, VersionControlError.Category.FastForwardError));
            }

            // A content conflict is a status, not an error, but only when git exits with 1.
            if (response.Contains(CONFLICT_CONTENT, StringComparison.InvariantCultureIgnoreCase) &&
                exitCode == 1)
            {
                return GitMergeStatus.Conflict;
            }
            
            if (exitCode != 0)
            {
                throw new GitReaderException(new GitCommandLineClientError($"Can't parse git output with exit code {exitCode}: {response}"));
            }

            // From this point the exit code is 0. Empty output means Success, output that mentions
            // "Fast-forward" means FastForward, and any other text means NoOp.
            if (string.IsNullOrWhiteSpace(response))
            {
                return GitMergeStatus.Success;
            }

            if (response.Contains(FF_CONTENT, StringComparison.CurrentCultureIgnoreCase))
            {
                return GitMergeStatus.FastForward;
            }

            return GitMergeStatus.NoOp;
        }
    }
}
