/*
 * Merges consecutive entries that share a commit hash into one GitCliCommitInfo and hands each
 * finished commit to a callback. Only the latest commit is held. A different hash completes it,
 * and Purge must be called after the last entry or that commit is never delivered.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.RevisionMetadata;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Git.CommandLine.Readers
{
    public class CliCommitInfoSquasher
    {
        private GitCliCommitInfo lastCommitInfo;

        public void AddCommitInfo(
            string hash,
            string message,
            string author,
            DateTime time,
            IEnumerable<Revision> parentRevisions,
            IList<RevFileStatusItem> changesOnDisk,
            IRevisionMetadata metadata,
            Action<GitCliCommitInfo> onComplete)
        {
            if (lastCommitInfo != null)
            {
                // For hashes A, A, B, the second A adds its file items to the first, and B passes
                // A to onComplete before B becomes the held commit.
                if (lastCommitInfo.OfTheSameSha(hash))
                {
                    lastCommitInfo.AppendFileStatusItems(changesOnDisk);
                    return;
                }
                onComplete.Invoke(lastCommitInfo);
            }

            lastCommitInfo = new GitCliCommitInfo(hash, message, author, time, parentRevisions, changesOnDisk, metadata);
        }

        public void Purge(Action<GitCliCommitInfo> onPurge)
        {
            if (lastCommitInfo != null)
            {
                onPurge(lastCommitInfo);
            }
        }
    }
}
