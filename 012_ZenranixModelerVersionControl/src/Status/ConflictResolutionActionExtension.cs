/*
 * Maps a conflict resolution action to the side of the merge whose content it keeps:
 * ResolveUsingMine maps to Mine and ResolveUsingTheirs maps to Head.
 */
using System;
using Zenranix.Modeler.MergeLib.ContentsAlgorithmNewStyle;

namespace Zenranix.Modeler.VersionControl.Status
{
    static class ConflictResolutionActionExtension
    {
        public static DifferenceSource ToDifferenceSource(this ConflictResolutionAction action)
        {
            switch (action)
            {
                case ConflictResolutionAction.ResolveUsingMine:
                    return DifferenceSource.Mine;
                case ConflictResolutionAction.ResolveUsingTheirs:
                    return DifferenceSource.Head;
                // Any other action, such as MarkAsResolved, keeps no side and throws.
                default:
                    throw new InvalidOperationException($"Cannot convert action {action} to a DifferenceSource.");
            }
        }
    }
}
