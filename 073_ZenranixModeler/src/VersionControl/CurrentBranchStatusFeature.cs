/*
 * Publishes the numbers of inbound and outbound commits into the root context under two
 * "version-control.commits" keys, where context readers can pick them up. The tuple overload just
 * forwards to the two-int one.
 */
using Zenranix.Modeler.Core.State;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl;

[Service]
public class CurrentBranchStatusFeature : ICurrentBranchStatusFeature
{
	private readonly IRootContext projectContext;

	public CurrentBranchStatusFeature(IRootContext projectContext)
	{
		this.projectContext = projectContext;
	}

	public void UpdateWith(int inboundCommits, int outboundCommits)
	{
		this.projectContext.Set("version-control.commits.inbound", inboundCommits);
		this.projectContext.Set("version-control.commits.outbound", outboundCommits);
	}

	public void UpdateWith((int InboundCommits, int OutboundCommits) commitsStatus)
	{
		UpdateWith(commitsStatus.InboundCommits, commitsStatus.OutboundCommits);
	}
}
