/*
 * Three values naming why recommendations are reported as added; IdentifyAddedAndRemoved returns
 * one of them.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics.HighVolume
{
	public enum RecommendationAnalyticsAddedReason
	{
		Initialising,
		New,
		Reset
	}
}
