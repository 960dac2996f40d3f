/*
 * Treats any non-blank output from a revert as a conflict and silent output as success; the exit
 * code is not checked.
 */
using System;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    internal class GitRevertReader : GitResponseReader<GitRevertStatus>
    {
        protected override GitRevertStatus GetResult(int exitCode)
        {
            var response = String.Join(String.Empty, GetResponseLines(true));
            if (!string.IsNullOrWhiteSpace(response))
            {
                return GitRevertStatus.Conflict;
            }

            return GitRevertStatus.Success;
        }
    }
}
