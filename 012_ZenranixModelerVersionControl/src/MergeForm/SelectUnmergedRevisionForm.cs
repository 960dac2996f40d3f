/*
 * Revision picker for a branch line that lists the given commits and draws revisions already
 * inside the SVN merge ranges in dark gray. It is shown as a modal dialog.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Core.VersionControl;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.VersionControl.Branches;
using Zenranix.Modeler.VersionControl.View;
using SharpSvn;
using Zenranix.Modeler.VersionControl.Api;

namespace Zenranix.Modeler.VersionControl.MergeForm
{
    internal class SelectUnmergedRevisionForm : BaseSelectRevisionForm
	{
	    private readonly SvnMergeRangeCollection mergeRanges;

	    public SelectUnmergedRevisionForm(IRemoteRepository remoteRepository, IRevLine branchLine, IEnumerable<ICommitInfo> commits, SvnMergeRangeCollection mergeRanges, bool isSprintrProject) : base(remoteRepository, branchLine, isSprintrProject)
	    {
	        // Each commit is wrapped together with its position in the input sequence.
	        this.commits = commits.Select((c, index) => new CommitViewModel(c, index)).ToList();
	        this.mergeRanges = mergeRanges;
	    }

        protected override Color GetForeColor(CommitViewModel commit)
	    {
	        // Revisions covered by any merge range are drawn gray; all others keep the base class
	        // colour.
	        if (SvnUtil.RangesContainRevision(commit.Commit.Revision.AsNum(), mergeRanges))
	        {
	            return Color.DarkGray;
	        }

	        return base.GetForeColor(commit);
	    }

        public override bool Show()
        {
            // The page size option is reset to none on every Show, before the dialog opens.
            pageSizeOption = Option.None;

            return DialogUtils.ShowDialog(this);
        }
    }
}
