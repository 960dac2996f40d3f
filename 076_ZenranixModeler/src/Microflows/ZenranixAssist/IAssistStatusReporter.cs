/*
 * Receives status text from the assist feature.
 */
namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
    public interface IAssistStatusReporter
    {
        void SetStatus(string status);
    }
}
