/*
 * Contract that creates the status tracker for an assist service and its microflow change
 * detector.
 */
namespace Zenranix.Modeler.ObleVio
{
    public interface IAssistServiceStateFactory
    {
        IAssistServiceState Create(IAssistService assistService, IMicroflowContextChangeDetector microflowContextChangeDetector);
    }
}
