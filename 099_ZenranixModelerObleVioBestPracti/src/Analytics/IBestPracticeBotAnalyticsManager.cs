/*
 * Declares the logging calls for best practice inspection analytics, covering run completion,
 * enabling and disabling of practices, documents and modules, suppression, auto-fixes, detection
 * and user navigation. Inspection-level events carry a Guid inspection id, so events from one run
 * can be tied together. Most calls also pass a long utcNow supplied by the caller. The
 * per-recommendation events get the inspection id but no timestamp.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Analytics.DPA;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces;
using Zenranix.Modeler.ObleVio.BestPracticeBot.Interfaces.Analytics;
using Zenranix.Modeler.ObleVio.PerformanceBot.Interfaces;
using Zenranix.Modeler.ObleVio.PerformanceBot.Serialization.History;
using Newtonsoft.Json;

namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics
{
	public interface IBestPracticeBotAnalyticsManager
	{
		/// <summary>
		/// Successful run completion, with elapsed time, run kind, whether the run was complete or
		/// partial, and a count per best practice.
		/// </summary>
		void LogInspectionFinished(long elapsedMilliseconds, Guid inspectionId, long utcNow, BestPracticeBotRunKind runKind, BestPracticeBotRunCompleteOrPartial completeOrPartial, List<BestPracticeBotBestPracticeCount> bestPracticeCounts);

		/// <summary>
		/// Failed-run counterpart, which carries the exception and the codes of the failing best
		/// practices instead of the complete-or-partial flag.
		/// </summary>
		void LogInspectionFinishedWithException(long elapsedMilliseconds, Guid inspectionId, long utcNow, BestPracticeBotRunKind runKind, Exception exceptionDuringInspection, IEnumerable<string> failingBestPracticeCodes, List<BestPracticeBotBestPracticeCount> bestPracticeCounts);

		void LogNewlyEnabledBestPractices(IEnumerable<string> newlyEnabledPractices, long utcNow);

		void LogNewlyDisabledBestPractices(IEnumerable<string> newlyDisabledPractices, long utcNow);

		void LogNewlySuppressedRecommendation(BestPracticeBotRecommendation recommendation, Guid inspectionId);

		void LogNewlyUnsuppressedRecommendation(BestPracticeBotRecommendation recommendation, Guid inspectionId);

		/// <summary>
		/// Takes the old and new suppression document sets rather than an already computed change,
		/// unlike the module and best practice calls.
		/// </summary>
		void LogNewlyEnabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow);

		void LogNewlyDisabledDocuments(IEnumerable<DocumentIdForAnalytics> oldSuppressionDocuments, IEnumerable<DocumentIdForAnalytics> newSuppressionDocuments, long utcNow);

		void LogNewlyEnabledModules(IEnumerable<Guid> newlyEnabledModules, long utcNow);

		void LogNewlyDisabledModules(IEnumerable<Guid> newlyDisabledModules, long utcNow);

		void LogNewlyAutoFixedRecommendation(BestPracticeBotRecommendation recommendation, Guid inspectionId);

		/// <summary>
		/// Takes the same recommendations and inspection id that
		/// IInspectionHistoryController.IdentifyAddedAndRemoved takes, but no history.
		/// </summary>
		void LogNewlyDetectedRecommendations(IEnumerable<BestPracticeBotRecommendation> unfilteredRecommendations, Guid inspectionId, long utcNow);

		void LogRecommendationsOpened(IEnumerable<BestPracticeBotRecommendation> recommendation, Guid inspectionId, RecommendationAnalyticsSource source);

		void LogNavigatedToCause(BestPracticeBotRecommendation recommendation, Guid inspectionId, RecommendationAnalyticsSource source);
	}
}
