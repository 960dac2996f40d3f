/*
 * Reports the start of background work with a message, and its end.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils
{
    public interface IStatusBarController
    {
        void OnStartWorking(string message);

        void OnEndWorking();
    }
}
