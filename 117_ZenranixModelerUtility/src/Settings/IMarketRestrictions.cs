namespace Zenranix.Modeler.Utility.Settings
{
	/// <summary>
	/// Each flag set to true turns the named feature off for the current market; Name identifies
	/// the restriction set.
	/// </summary>
	public interface IMarketRestrictions
	{
		string Name { get; }
		bool AppStoreAccessDenied { get; }
		bool AppServicesDisabled { get; }
		bool DataHubCatalogDisabled { get; }
		bool DPAAnalyticsDisabled { get; }

		/// <summary>
		/// Update widgets check is disabled entirely or in specific region.
		/// Disabled widget update has implications on app stability over long term.
		/// </summary>
		bool UpdateWidgetsDisabled { get; }
		bool ZenranixAssistDisabled { get; }
		bool MaiaDisabled { get; }
		bool AskHelpQuestionDisabled { get; }
		bool BuildNativeMobileAppDisabled { get; }
		bool ExceptionFeedbackDisabled { get; }
		bool StoriesApiDisabled { get; }
		bool CloudFoundryDisabled { get; }
		bool ProServiceDisabled { get; }
		bool FromDiskAppTemplateDisabled { get; }
		bool AppSwitcherMenuDisabled { get; }
		bool TeamServerGitDisabled { get; }
		bool TeamServerSubversionDisabled { get; }
		bool DataHubDisabled { get; }
		bool StudioToStudioProCollaborationDisabled { get; }
		bool MyAppsTrainingDisabled { get; }
		bool MyAppsForumDisabled { get; }
		bool MyAppsAtlasUIDisabled { get; }
		bool MyAppsSupportDisabled { get; }
		bool MyAppsBlogDisabled { get; }
		bool MyAppsDownloadDisabled { get; }
	}
}
