/*
 * Represents a file modification in the project status, passing construction to FileStatusItem and
 * overriding only the status kind and whether the file can be compared.
 */
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class FileModifiedStatusItem : FileStatusItem
    {
        public FileModifiedStatusItem([NotNull] FileChange fileChange, [NotNull] string projectDir) : base(fileChange, projectDir) 
        {
        }

        public override ProjectStatusKind Status => ProjectStatusKind.Modified;
        /// <summary>
        /// Unlike the deleted and tree-conflicted items in this document, modified items allow file
        /// comparison.
        /// </summary>
        public override bool CanCompareFile => true;
    }
}
