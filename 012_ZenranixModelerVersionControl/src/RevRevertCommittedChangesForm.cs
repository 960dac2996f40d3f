/*
 * A form for choosing the revision range whose committed changes are to be reverted. It shows two
 * selectors bound to StartCommit and EndCommit, and the caller reads these properties after the
 * form closes. Each selector opens a revision picker through IVersionControlForms, using the
 * checkout found from the project's file path. Validation requires both revisions and rejects an
 * end that comes before the start.
 */
using System;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.Sprintr;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl
{
	public class RevRevertCommittedChangesForm : FormObject
	{
		readonly IVersionControlForms versionControlForms;
		readonly ILocalCheckoutFactory localCheckoutFactory;
		readonly IProject project;
		readonly bool isSprintrProject;

		public RevRevertCommittedChangesForm(IVersionControlForms versionControlForms, ILocalCheckoutFactory localCheckoutFactory, IProject project, bool isSprintrProject)
		{
			this.versionControlForms = versionControlForms;
			this.localCheckoutFactory = localCheckoutFactory;
			this.project = project;
			this.isSprintrProject = isSprintrProject;
		}

		/// <summary>
		/// Both stay null until a revision is chosen in the form. They can only be set through the
		/// selectors.
		/// </summary>
		public ICommitInfo StartCommit { get; private set; }
		public ICommitInfo EndCommit { get; private set; }

		public override void CollectControls(FormSpec form)
		{
			form.AddGroupBox("Information")
				.AddLabel("With this feature you can revert changes that have already been committed. Those changes are merged 'in reverse' into your working copy. Afterwards, you can inspect and then commit the results." + Environment.NewLine + Environment.NewLine + "Note: you can not delete revisions that have been committed. What this feature does, is apply the changes in reverse so that it looks like they never happened.");
			GroupBoxSpec groupBox = form.AddGroupBox("Revert committed changes");
			groupBox.AddLabel("Please select the revision(s) containing the changes you want to revert. If you want to revert the changes from one revision, start and end revision should be the same.").IndentControlMargin();
			// Setting the start also fills the end when the end is still empty, so reverting one
			// revision needs only one choice. Picking 120 as start with no end makes both 120. A
			// later change to the start leaves an already chosen end alone.
			groupBox.AddSelector<ICommitInfo>("Start revision", SelectCommit, null).Get(() => StartCommit).Set(v =>
			{
				StartCommit = v;
				if (EndCommit == null)
					EndCommit = v;
			}).Validate(() => StartCommit == null ? Validation.FromString(ValidationType.Error, "Please choose the start revision.") : null);
			groupBox.AddSelector<ICommitInfo>("End revision", SelectCommit, null).Get(() => EndCommit).Set(v => EndCommit = v).Validate(ValidateEndRevision);
		}

		/// <summary>
		/// Revisions are compared by their numeric value from AsNum. A start of 120 and an end of
		/// 118 gives an error, while equal revisions pass. If the start is null the comparison is
		/// skipped, because the start selector's own validator reports that case.
		/// </summary>
		Validation ValidateEndRevision()
		{
			if (EndCommit == null)
			{
				return Validation.FromString(ValidationType.Error, "Please choose the end of the revision range.");
			}
			if (StartCommit != null && EndCommit.Revision.AsNum() < StartCommit.Revision.AsNum())
			{
				return  Validation.FromString(ValidationType.Error, "The end revision should be greater than or equal to the start revision.");
			}
			return null;
		}

		SelectorResult<ICommitInfo> SelectCommit(object arg)
		{
			// The checkout is looked up again each time a picker opens. The Value of TryCreate's
			// result is deconstructed into the remote repository and the branch line.
			var (remoteRepository, branchLine) = localCheckoutFactory.TryCreate(project.FilePath).Value;
			return versionControlForms.ShowSelectRevisionForm(remoteRepository, branchLine, isSprintrProject);
		}
	}
}
