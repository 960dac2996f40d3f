/*
 * Chooses one market's restriction set from the TargetMarket configuration setting and answers
 * every IMarketRestrictions member by forwarding to that set. The setting is read once, in the
 * constructor, so a changed setting takes effect only in a new instance. An empty, missing or
 * unknown market name falls back to the first entry of the market list.
 */
using System.Collections.Generic;
using System.Linq;
using Zenranix.Modeler.Utility.Settings;

namespace Zenranix.Modeler.Utility
{
	[Service]
	internal class MarketRestrictionsService: IMarketRestrictions
	{
		private const string TARGET_MARKET_SETTING_NAME = "TargetMarket";
		private readonly IMarketRestrictions restrictions;

		public MarketRestrictionsService(IConfigurationProvider configurationProvider)
		{
			// Field initializers run before the constructor body, so markets is already filled
			// here even though it is declared further down.
			restrictions = ConfigureRestrictions(configurationProvider);
		}

		/// <summary>
		/// Order matters because the first entry is the fallback market. Names must be distinct,
		/// since the lookup uses SingleOrDefault, which throws when two entries match.
		/// </summary>
		private readonly List<IMarketRestrictions> markets = new List<IMarketRestrictions>
		{
			new GlobalMarketRestrictions(),
			new PrivateMarketRestrictions(),
			new ChineseMarketRestrictions()
		};

		/// <summary>
		/// Each member below simply reads the same property of the chosen set.
		/// </summary>
		public string Name => restrictions.Name;
		public bool AppStoreAccessDenied => restrictions.AppStoreAccessDenied;
		public bool AppServicesDisabled => restrictions.AppServicesDisabled;
		public bool DataHubCatalogDisabled => restrictions.DataHubCatalogDisabled;
		public bool DPAAnalyticsDisabled => restrictions.DPAAnalyticsDisabled;
		public bool UpdateWidgetsDisabled => restrictions.UpdateWidgetsDisabled;
		public bool ZenranixAssistDisabled => restrictions.ZenranixAssistDisabled;
		public bool MaiaDisabled => restrictions.MaiaDisabled;
		public bool AskHelpQuestionDisabled => restrictions.AskHelpQuestionDisabled;
		public bool BuildNativeMobileAppDisabled => restrictions.BuildNativeMobileAppDisabled;
		public bool ExceptionFeedbackDisabled => restrictions.ExceptionFeedbackDisabled;
		public bool StoriesApiDisabled => restrictions.StoriesApiDisabled;
		public bool CloudFoundryDisabled => restrictions.CloudFoundryDisabled;
		public bool ProServiceDisabled => restrictions.ProServiceDisabled;
		public bool FromDiskAppTemplateDisabled => restrictions.FromDiskAppTemplateDisabled;
		public bool AppSwitcherMenuDisabled => restrictions.AppSwitcherMenuDisabled;
		public bool TeamServerGitDisabled => restrictions.TeamServerGitDisabled;
		public bool TeamServerSubversionDisabled => restrictions.TeamServerSubversionDisabled;
		public bool DataHubDisabled => restrictions.DataHubDisabled;
		public bool StudioToStudioProCollaborationDisabled => restrictions.StudioToStudioProCollaborationDisabled;
		public bool MyAppsTrainingDisabled => restrictions.MyAppsTrainingDisabled;
		public bool MyAppsForumDisabled => restrictions.MyAppsForumDisabled;
		public bool MyAppsAtlasUIDisabled => restrictions.MyAppsAtlasUIDisabled;
		public bool MyAppsSupportDisabled => restrictions.MyAppsSupportDisabled;
		public bool MyAppsBlogDisabled => restrictions.MyAppsBlogDisabled;
		public bool MyAppsDownloadDisabled => restrictions.MyAppsDownloadDisabled;

		private IMarketRestrictions ConfigureRestrictions(IConfigurationProvider configurationProvider)
		{
			string marketName = configurationProvider.GetSetting(TARGET_MARKET_SETTING_NAME);
			if (!string.IsNullOrWhiteSpace(marketName))
			{
				// Trimming lets a value such as ' X ' match a market named 'X'. The comparison
				// afterwards is exact and case-sensitive.
				marketName = marketName.Trim();
			}
			
			return markets.SingleOrDefault(m => m.Name == marketName) ?? markets.First();
		}
	}
}
