/*
 * Response shape for a get-branches request: an array of branches, each with its name and its
 * latest commit's ID, date, message and recorded Zenranix version.
 */
using System;

namespace Zenranix.Modeler.VersionControl.TeamServer;

/// <summary>
/// Represents the result when executing a get-branches request.
/// </summary>
public class GetBranchesResponse
{
    public BranchItem[] Items { get; set; }

    public class BranchItem
    {
        public string Name { get; set; }

        public LatestCommitDetails LatestCommit { get; set; }
    }

    public class LatestCommitDetails
    {
        public string Id { get; set; }

        public DateTime Date { get; set; }

        public string Message { get; set; }

        public string ZenranixVersion { get; set; }
    }
}
