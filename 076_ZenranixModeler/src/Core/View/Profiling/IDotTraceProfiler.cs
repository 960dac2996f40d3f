/*
 * Starts and stops a trace profiler; Start reports whether it succeeded as a bool.
 */
namespace Zenranix.Modeler.Core.View.Profiling
{
	internal interface IDotTraceProfiler
	{
		bool Start();
		void Stop();
	}
}
