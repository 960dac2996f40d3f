/*
 * Holds one file conflict as a read-only record of a base path, a head path and the conflict kind,
 * all fixed when the object is built.
 */
using Zenranix.Modeler.VersionControl.Status;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.Core.VersionControl.Operations.Results
{
    public sealed class FileConflictInfo
    {
        /// <summary>
        /// Arguments are stored exactly as passed, with no null or empty-path checks.
        /// </summary>
        public FileConflictInfo(string baseFilePath, string headFilePath, ConflictType conflictType)
        {
            this.BaseFilePath = baseFilePath;
            this.HeadFilePath = headFilePath;
            this.ConflictType = conflictType;
        }

        public string BaseFilePath { get; }

        public string HeadFilePath { get; }

        public ConflictType ConflictType { get; }
    }
}
