/*
 * Contract exposing a single read-only bool, IsRunningInParallelsVm.
 */
namespace Zenranix.Modeler.Core.View.Environments
{
    public interface IVirtualMachineDetector
    {
        bool IsRunningInParallelsVm { get; }
    }
}
