/*
 * Stores the four branch values passed to the constructor without any checks, so null strings pass
 * through unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Zenranix.Modeler.ProServiceConnector.Branches
{
    public class SprintrProjectBranch : ISprintrProjectBranch
    {
        public SprintrProjectBranch(string name, DateTime lastChanged, string lastCommitMessage, string zenranixVersion)
        {
            Name = name;
            LastChanged = lastChanged;
            LastCommitMessage = lastCommitMessage;
            ZenranixVersion = zenranixVersion;
        }

        public string Name { get; }

        public DateTime LastChanged { get; }

        /// <summary>
        /// Settable here even though the interface only exposes a getter; Name and LastChanged stay
        /// fixed after construction.
        /// </summary>
        public string LastCommitMessage { get; set; }

        public string ZenranixVersion { get; set; }
    }
}
