/*
 * Keeps a commit count for each project directory that can be increased, reset and read back.
 */
namespace Zenranix.Modeler.VersionControl.Services.CommitCounter
{
    public enum CommitCounterResetResult
    {
        Bypass,
        Reset,
        Error
    }
    
    public interface IGitCommitCounterService
    {
        void Increase(string projectDirectory);

        /// <summary>
        /// Unlike Reset, this reports its outcome as a CommitCounterResetResult.
        /// </summary>
        CommitCounterResetResult TryReset(string projectDirectory);

        void Reset(string projectDirectory);

        int GetCommitsSinceLastOptimization(string projectDirectory);
    }
}
