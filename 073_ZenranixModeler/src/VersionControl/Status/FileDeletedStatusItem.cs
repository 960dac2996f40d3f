/*
 * Represents a file deletion in the project status, reporting the Deleted kind, with construction
 * and all other behaviour left to FileStatusItem.
 */
using Eto.Drawing;
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status
{
    public class FileDeletedStatusItem : FileStatusItem
    {
        public FileDeletedStatusItem([NotNull] FileChange fileChange, [NotNull] string projectDir) : base(fileChange, projectDir) 
        {
        }

        public override ProjectStatusKind Status => ProjectStatusKind.Deleted;
        /// <summary>
        /// File comparison is switched off for deleted items.
        /// </summary>
        public override bool CanCompareFile => false;
    }
}
