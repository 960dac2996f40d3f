using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Properties;
using Zenranix.Modeler.VersionControl.Svn;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	internal class UpdateEndRevisionStep : MergeProcessStep
	{
		public void Add(IProcess process, SvnMergeState state, ISvnConnector svnConnector)
		{
			AddProcessStep(process, Resources.UpdateSvnLastRevisionTitle, Resources.UpdateSvnLastRevisionDescription, false, (info) =>
				{
					// Retrieve the last commit number from Svn (retrieving only the last commit, since we are only interested in log messages)
					var latestLog = svnConnector.GetLastCommit(state.Repository, state.Branch);
					// The end revision comes from the newest commit on the branch, as it is after
					// the merge.
					state.EndRevision = latestLog.Revision.AsNum();
				});
		}
	}
}
