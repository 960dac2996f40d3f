/*
 * Status entry for a file change of kind Added, with file comparison switched off.
 */
using Zenranix.Common;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status {
	public class FileAddedStatusItem : FileStatusItem {
		public FileAddedStatusItem([NotNull] FileChange fileChange, [NotNull] string projectDir) : base(fileChange, projectDir) { }
		public override ProjectStatusKind Status => ProjectStatusKind.Added;
		/// <summary>
		/// Reports that this entry cannot be compared, whatever the base class allows.
		/// </summary>
		public override bool CanCompareFile => false;
	}
}
