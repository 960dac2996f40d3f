/*
 * Receives the user's actions on a recommendation row. Only viewing is awaited; double-clicking,
 * read-state changes and suppression changes return synchronously.
 */
namespace Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.View.Controls.Recommendations
{
    using System.Threading.Tasks;
    using Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces;

    internal interface IRecommendationsTreeItemClickHandler
    {
        Task OnClickViewRecommendationAsync(PerformanceBotRecommendation recommendation);

        void OnDoubleClickRecommendation(PerformanceBotRecommendation recommendation);

        void OnClickMarkAsRead(PerformanceBotRecommendation problem);

        void OnClickMarkAsUnread(PerformanceBotRecommendation problem);

        void OnClickSuppress(PerformanceBotRecommendation problem);
        void OnClickUnsuppress(PerformanceBotRecommendation problem);
    }
}
