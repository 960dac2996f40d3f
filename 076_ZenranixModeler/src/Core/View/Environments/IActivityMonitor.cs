/*
 * Internal contract with one call that collects CPU and memory usage.
 */
namespace Zenranix.Modeler.Core.View.Environments
{
    internal interface IActivityMonitor
    {
        void CollectSupportInformationCpuAndMemoryUsage();
    }
}
