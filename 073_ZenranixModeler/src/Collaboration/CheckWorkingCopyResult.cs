/*
 * Holds three optional yes/no answers about a working copy; IsValid is true only once all three
 * have been set.
 */
namespace Zenranix.Modeler.Collaboration
{
	public class CheckWorkingCopyResult
	{
		public bool? WorkingCopyPresent { get; set; }

		public bool? IsUpToDate { get; set; }

		public bool? IsCollaborationWorkingCopy { get; set; }

		public bool IsValid => WorkingCopyPresent.HasValue
							   && IsUpToDate.HasValue
							   && IsCollaborationWorkingCopy.HasValue;
	}
}
