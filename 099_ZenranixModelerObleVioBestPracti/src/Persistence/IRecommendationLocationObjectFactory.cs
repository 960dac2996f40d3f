/*
 * Maps a location to an optional location object and turns a best practice recommendation into a
 * read-recommendation entity, using aliases for the StaticAssist types.
 */
using Zenranix.Modeler.Common;
using Zenranix.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using PerformanceBotReadRecommendation = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.StaticAssistReadRecommendation;
using RecommendationLocationObject = Zenranix.Modeler.ObleVio.StaticAssist.StaticCodeAnalysis.Interfaces.RecommendationLocationObject;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Persistence
{
	public interface IRecommendationLocationObjectFactory
	{
		/// <summary>
		/// Returns an Option, so a location can produce no location object.
		/// </summary>
		Option<RecommendationLocationObject> Create(ILocation location);

		PerformanceBotReadRecommendation BuildRecommendationEntity(BestPracticeBotRecommendation recommendation);
	}
}
