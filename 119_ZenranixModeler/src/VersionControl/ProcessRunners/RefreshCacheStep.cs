using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.ProcessRunners
{
	/// <summary>
	/// Not a MergeProcessStep: the status cache manager adds its own refresh step, with its own
	/// title and description.
	/// </summary>
	internal class RefreshCacheStep
	{
		public void Add(IProcess process, IStatusCacheManager statusCacheManager)
		{
			// Update changes to working copy before continuing to clear some caches.
			statusCacheManager.AddRefreshStep(process);
		}
	}
}
