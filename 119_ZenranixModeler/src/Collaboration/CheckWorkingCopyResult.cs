/*
 * Collects three optional answers about a local working copy.
 */
using Zenranix.Modeler.Collaboration.Results;
using Zenranix.Modeler.RepositoryService;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;
using static System.String;

namespace Zenranix.Modeler.Collaboration
{
	public class CheckWorkingCopyResult
	{
		/// <summary>
		/// A false answer still counts as known; only an unset (null) answer makes the result
		/// invalid.
		/// </summary>
		public bool IsValid => WorkingCopyPresent.HasValue && IsUpToDate.HasValue && IsCollaborationWorkingCopy.HasValue;
		public bool? WorkingCopyPresent { get; set; }
		public bool? IsUpToDate { get; set; }
		public bool? IsCollaborationWorkingCopy { get; set; }
	}
}
