/*
 * Holds the name of a parked branch for an outdated working copy.
 */
namespace Zenranix.Modeler.ProjectHandling.Validators
{
	public class OutdatedWorkingCopyState
	{
		public string ParkedBranchName { get; set; }
	}
}
