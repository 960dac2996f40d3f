/*
 * Applies a chosen fixer to a recommendation asynchronously, passing an `InspectionIdHolder` along
 * with the problem.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Utils
{
    using System.Threading.Tasks;
    using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.Fixers;

    public interface IAssistFixController
    {
        Task FixTheProblemAsync(IStaticCodeAnalysisFixer fixer, PerformanceBotRecommendation problem, InspectionIdHolder inspectionIdHolder);
    }
}
