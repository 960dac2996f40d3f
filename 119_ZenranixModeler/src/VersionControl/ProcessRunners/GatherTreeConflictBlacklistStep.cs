using System.Collections.ObjectModel;
using SharpSvn;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Svn;
using Zenranix.Modeler.VersionControl.Properties;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	/// <summary>
	/// Collects files changed on the branch so the merge can leave them out.
	/// </summary>
	internal class GatherTreeConflictBlacklistStep : MergeProcessStep
	{
		public void Add(IProcess process, SvnMergeState state, ISvnConnector svnConnector, ILocalCheckoutFactory localCheckoutFactory)
		{
			// If the release notes file was deleted on trunk and changed on our own branch we cause a SpecialConflict when merging from trunk into our branch. 
			// This gets resolved incorrectly by TortoiseSVN, therefore we retrieve a list of the files which were changed on the branch 
			// We don't merge changes to these files (mpk, mnk, release notes) because we don't want to restore previous versions of these files really 
			// See also: http://subversion.tigris.org/issues/show_bug.cgi?id=3089
			AddProcessStep(process, Resources.DetermineIncomingChangesStepTitle, Resources.DetermineIncomingChangesStepDescription, false, (info) =>
				{
					var project = state.Project;
					// The Value of the result is read without a check, so this step expects the
					// project file to be in a local checkout.
					var remoteSource = localCheckoutFactory.TryCreate(project.FilePath);
					var diffArgs = new SvnDiffSummaryArgs { Depth = SvnDepth.Infinity };
					var (repository, revLine) = remoteSource.Value;
					svnConnector.GetDiffSummary(repository, revLine, state.Branch, diffArgs, out Collection<SvnDiffSummaryEventArgs> diffSummary);

					foreach (SvnDiffSummaryEventArgs diffSummaryEvent in diffSummary)
					{
						// Folders and deleted files are skipped; only files that still exist on
						// the branch are added to the list.
						if (diffSummaryEvent.NodeKind == SvnNodeKind.File && diffSummaryEvent.DiffKind != SvnDiffKind.Deleted)
						{
							state.UnsafeFilePaths.Add(diffSummaryEvent.Path);
						}
					}
				});
		}
	}
}
