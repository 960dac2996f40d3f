/*
 * Provides an assist status reporter that ignores every status, shared through the static Null
 * instance.
 */
namespace Zenranix.Modeler.Microflows.ZenranixAssist
{
    public class NullAssistStatusReporter : IAssistStatusReporter
    {
        public static NullAssistStatusReporter Null { get; } = new NullAssistStatusReporter();

        public void SetStatus(string status)
        {
        }
    }
}
