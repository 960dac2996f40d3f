/*
 * Creates IStaticAssistSuppressionChecker instances on demand through Create.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface IStaticAssistSuppressionCheckerFactory
    {
        IStaticAssistSuppressionChecker Create();
    }
}
