// The contract between the microflow editor (076 MicroflowEditor) and the Logic Bot canvas view of this part;
// written here, in the namespace its callers use, as 076 declares it.
namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
    /// <summary>
    /// Lets the assist panel publish a status text.
    /// </summary>
    public interface IAssistStatusReporter
    {
        void SetStatus(string status);
    }
}
