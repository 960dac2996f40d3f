/*
 * Contract for reporting suppression actions, namely import, export, the app-store warning toggle
 * and rule addition, as analytics events.
 */
namespace Zenranix.Modeler.Common.Suppressions.Analytics
{
	public interface ISuppressionAnalyticsEventManager
	{
		void RegisterSuppressionsImportedEvent();

		void RegisterSuppressionsExportedEvent();

		void RegisterSuppressAppStoreWarning(bool isSuppressed);

		void RegisterAddSuppression(SuppressionRuleSummary summary);
	}
}
