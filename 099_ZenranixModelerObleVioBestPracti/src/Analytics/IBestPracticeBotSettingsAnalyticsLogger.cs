/*
 * One parameterless Initialise method; there are no other members.
 */
namespace Zenranix.Modeler.ObleVio.BestPracticeBot.Analytics
{
	public interface IBestPracticeBotSettingsAnalyticsLogger
	{
		void Initialise();
	}
}
