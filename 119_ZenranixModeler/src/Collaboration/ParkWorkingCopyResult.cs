/*
 * Reports whether parking a working copy created a branch, and that branch's name.
 */
namespace Zenranix.Modeler.Collaboration
{
    public class ParkWorkingCopyResult
    {
        public bool? BranchCreated { get; set; }

        public string BranchName { get; set; }
    }
}
