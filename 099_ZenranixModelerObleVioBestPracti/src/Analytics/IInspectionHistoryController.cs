/*
 * Compares an inspection's unfiltered recommendations with stored history and returns the added
 * ones, the removed ones and the reason for the additions.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.History;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics
{
	/// <summary>
	/// Added entries are current recommendations, while removed entries are historical records, so
	/// the two sequences have different element types.
	/// </summary>
	public interface IInspectionHistoryController
	{
		(IEnumerable<BestPracticeBotRecommendation> added, IEnumerable<PerformanceBotHistoricalRecommendation> removed, HighVolume.RecommendationAnalyticsAddedReason addedReason) IdentifyAddedAndRemoved(IEnumerable<BestPracticeBotRecommendation> unfilteredRecommendations, Guid inspectionId, SerializablePerformanceBotHistory history);
	}
}
