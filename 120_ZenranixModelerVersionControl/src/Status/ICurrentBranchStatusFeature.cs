/*
 * Receives a branch's inbound and outbound commit counts, as two integers or one tuple.
 */
namespace Zenranix.Modeler.VersionControl.Status;

public interface ICurrentBranchStatusFeature
{
    void UpdateWith(int inboundCommits, int outboundCommits);

    /// <summary>
    /// Takes the same tuple shape that GetCommitCounters returns inside its Result.
    /// </summary>
    void UpdateWith((int InboundCommits, int OutboundCommits) commitsStatus);
}
