/*
 * Models the branch list payload as settable properties that Newtonsoft.Json binds by property
 * name, since no attribute renames them; each branch carries a name and details of its latest
 * commit.
 */
using Newtonsoft.Json;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.ProServiceConnector.Branches
{
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Serializable class")]
    public class GetBranchesResponse
    {
        /// <summary>
        /// Starts as an empty array, so a payload without this field yields zero branches rather
        /// than null.
        /// </summary>
        public BranchItem[] Items { get; set; } = new BranchItem[0];

        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Serializable class")]
        public class BranchItem
        {
            public string? Name { get; set; }
            public LatestCommitDetails? LatestCommit { get; set; }
        }

        [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses", Justification = "Serializable class")]
        public class LatestCommitDetails
        {
            public string? Id { get; set; }
            public DateTime Date { get; set; }
            public string? Message { get; set; }
            public string? ZenranixVersion { get; set; }
        }
    }
}
