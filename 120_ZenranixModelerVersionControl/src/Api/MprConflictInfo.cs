/*
 * Immutable record of a conflict: the base and head file paths involved and the ConflictType that
 * classifies it, all set only through the constructor.
 */
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Api
{
    public sealed class MprConflictInfo
    {
        public MprConflictInfo( string baseFilePath, string headFilePath, ConflictType conflictType )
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
