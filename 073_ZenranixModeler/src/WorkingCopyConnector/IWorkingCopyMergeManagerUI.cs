/*
 * Contract for a merge UI offering merge, commit and cancel actions.
 */
namespace Zenranix.Modeler.WorkingCopyConnector
{
    public interface IWorkingCopyMergeManagerUI
    {
        void Merge();
        void Commit();
        void Cancel();
    }
}
