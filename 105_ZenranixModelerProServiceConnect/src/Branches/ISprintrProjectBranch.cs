/*
 * Read-only view of a project branch: its name, last change time, latest commit message and
 * version.
 */
using System;

namespace Zenranix.Modeler.ProServiceConnector.Branches
{
    public interface ISprintrProjectBranch
    {
        string Name { get; }
        DateTime LastChanged { get; }
        string LastCommitMessage { get; }
        string ZenranixVersion { get; }
    }
}
