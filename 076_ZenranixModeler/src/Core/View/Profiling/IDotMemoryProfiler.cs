/*
 * Takes a memory profiler snapshot on request.
 */
namespace Zenranix.Modeler.Core.View.Profiling
{
	internal interface IDotMemoryProfiler
	{
		void TakeSnapshot();
	}
}
