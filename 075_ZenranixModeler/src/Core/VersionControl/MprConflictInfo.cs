/*
 * Immutable record pairing a base-side and a head-side file path with the ConflictType describing
 * their clash; the constructor stores all three values unchanged and nothing alters them
 * afterwards.
 */
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.Core.VersionControl
{
    public sealed class MprConflictInfo
    {
        public MprConflictInfo(string baseFilePath, string headFilePath, ConflictType conflictType)
        {
            BaseFilePath = baseFilePath;
            HeadFilePath = headFilePath;
            ConflictType = conflictType;
        }

        public string BaseFilePath { get; }

        public string HeadFilePath { get; }

        public ConflictType ConflictType { get; }
    }
}
