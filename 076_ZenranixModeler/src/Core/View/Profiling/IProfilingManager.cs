/*
 * A profiling manager that exposes a single Init method.
 */
namespace Zenranix.Modeler.Core.View.Profiling
{
    public interface IProfilingManager
	{
		void Init();
	}
}
