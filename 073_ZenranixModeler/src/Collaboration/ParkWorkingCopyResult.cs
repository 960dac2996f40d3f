/*
 * Park task payload; BranchName matters only when BranchCreated is true.
 */
namespace Zenranix.Modeler.Collaboration
{
	using System.Xml.Serialization;

	public class ParkWorkingCopyResult
	{
		public bool? BranchCreated { get; set; }
		public string BranchName { get; set; }
	}
}
