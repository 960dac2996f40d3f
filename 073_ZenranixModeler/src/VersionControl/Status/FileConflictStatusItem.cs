/*
 * Status entries for conflicting file changes: the abstract base lets either side resolve the
 * conflict and labels comparison as mine against theirs, while the content-conflict subclass also
 * enables comparison.
 */
using Zenranix.Common;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.VersionControl.Api;
using Zenranix.Modeler.VersionControl.Api.Status;

namespace Zenranix.Modeler.VersionControl.Status {
	public abstract class FileConflictStatusItem : FileStatusItem {
		public FileConflictStatusItem([NotNull] FileChange fileChange, [NotNull] string projectDir) : base(fileChange, projectDir) { }
		public override LocalizableString GetCompareButtonText(LocalizableString mineText, LocalizableString theirsText)
			=> Localizations.I18n("Compare {0} with {1}", mineText, theirsText);
		public override bool CanResolveWithMine => true;
		public override bool CanResolveWithTheirs => true;
	}
	
	/// <summary>
	/// Concrete conflict kind for clashing file contents.
	/// </summary>
	public class FileContentConflictStatusItem : FileConflictStatusItem {
		public FileContentConflictStatusItem([NotNull] FileChange fileChange, [NotNull] string projectDir) : base(fileChange, projectDir) { }
		public override ProjectStatusKind Status => ProjectStatusKind.ContentsConflicted;
		public override bool CanCompareFile => true;
	}
}
