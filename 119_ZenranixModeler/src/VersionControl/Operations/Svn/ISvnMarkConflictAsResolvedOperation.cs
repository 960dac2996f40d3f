using Zenranix.Modeler.Core.VersionControl.Operations;

namespace Zenranix.Modeler.VersionControl.Operations.Svn
{
    /// <summary>
    /// The Subversion operation that marks a conflicted file resolved; the other Subversion operations take it
    /// directly, while VersionControlManager finds it as IMarkConflictAsResolvedOperation.
    /// </summary>
    internal interface ISvnMarkConflictAsResolvedOperation : IMarkConflictAsResolvedOperation
    {
    }
}
