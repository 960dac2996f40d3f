/*
 * Declares a factory that hands out suppression checkers through Create.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces
{
    public interface IStaticAssistSuppressionCheckerFactory
    {
        IStaticAssistSuppressionChecker Create();
    }
}
