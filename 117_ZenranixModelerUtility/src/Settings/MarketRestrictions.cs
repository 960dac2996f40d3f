/*
 * Defines three fixed profiles of feature switches for different markets, each answering every
 * IMarketRestrictions flag with a constant. Global disables only loading an app template from
 * disk. China and Private disable most online services and differ from each other in just three
 * flags.
 */
namespace Zenranix.Modeler.Utility.Settings;

/// <summary>
/// Compared with Private, this profile keeps Maia and Team Server Git enabled but disables building
/// native mobile apps.
/// </summary>
internal class ChineseMarketRestrictions : IMarketRestrictions
{
    public string Name => "China";

    /// <summary>
    /// AppStoreAccessDenied, UpdateWidgetsDisabled and ZenranixAssistDisabled are false in all
    /// three profiles, so no market currently changes them.
    /// </summary>
    public bool AppStoreAccessDenied => false;
    public bool AppServicesDisabled => true;
    public bool DataHubCatalogDisabled => true;
    public bool DPAAnalyticsDisabled => true;
    public bool UpdateWidgetsDisabled => false;
    public bool ZenranixAssistDisabled => false;
    public bool MaiaDisabled => false;
    public bool AskHelpQuestionDisabled => true;
    public bool BuildNativeMobileAppDisabled => true;
    public bool ExceptionFeedbackDisabled => true;
    public bool StoriesApiDisabled => true;
    public bool CloudFoundryDisabled => true;
    public bool ProServiceDisabled => true;
    /// <summary>
    /// FromDiskAppTemplateDisabled runs opposite to the other flags: it is false here and in
    /// Private and true only in Global.
    /// </summary>
    public bool FromDiskAppTemplateDisabled => false;
    public bool AppSwitcherMenuDisabled => true;
    public bool TeamServerGitDisabled => false;
    public bool TeamServerSubversionDisabled => true;
    public bool DataHubDisabled => true;
    public bool StudioToStudioProCollaborationDisabled => true;
    public bool MyAppsTrainingDisabled => true;
    public bool MyAppsForumDisabled => true;
    public bool MyAppsAtlasUIDisabled => true;
    public bool MyAppsSupportDisabled => true;
    public bool MyAppsBlogDisabled => true;
    public bool MyAppsDownloadDisabled => true;
}

/// <summary>
/// Adding a member to IMarketRestrictions requires a value in each of the three classes; here false
/// keeps the feature on.
/// </summary>
internal class GlobalMarketRestrictions : IMarketRestrictions
{
    public string Name => "Global";

    public bool AppStoreAccessDenied => false;
    public bool AppServicesDisabled => false;
    public bool DataHubCatalogDisabled => false;
    public bool DPAAnalyticsDisabled => false;
    public bool UpdateWidgetsDisabled => false;
    public bool ZenranixAssistDisabled => false;
    public bool MaiaDisabled => false;
    public bool AskHelpQuestionDisabled => false;
    public bool BuildNativeMobileAppDisabled => false;
    public bool ExceptionFeedbackDisabled => false;
    public bool StoriesApiDisabled => false;
    public bool CloudFoundryDisabled => false;
    public bool ProServiceDisabled => false;
    public bool FromDiskAppTemplateDisabled => true;
    public bool AppSwitcherMenuDisabled => false;
    public bool TeamServerGitDisabled => false;
    public bool TeamServerSubversionDisabled => false;
    public bool DataHubDisabled => false;
    public bool StudioToStudioProCollaborationDisabled => false;
    public bool MyAppsTrainingDisabled => false;
    public bool MyAppsForumDisabled => false;
    public bool MyAppsAtlasUIDisabled => false;
    public bool MyAppsSupportDisabled => false;
    public bool MyAppsBlogDisabled => false;
    public bool MyAppsDownloadDisabled => false;
}

/// <summary>
/// Strictest of the three profiles: besides what China disables, it also turns off Maia and Team
/// Server Git, while leaving native mobile builds enabled.
/// </summary>
internal class PrivateMarketRestrictions : IMarketRestrictions
{
    public string Name => "Private";

    public bool AppStoreAccessDenied => false;
    public bool AppServicesDisabled => true;
    public bool DataHubCatalogDisabled => true;
    public bool DPAAnalyticsDisabled => true;
    public bool UpdateWidgetsDisabled => false;
    public bool ZenranixAssistDisabled => false;
    /// <summary>
    /// Maia is off only in this profile.
    /// </summary>
    public bool MaiaDisabled => true;
    public bool AskHelpQuestionDisabled => true;
    /// <summary>
    /// Native mobile builds are allowed here but not in China.
    /// </summary>
    public bool BuildNativeMobileAppDisabled => false;
    public bool ExceptionFeedbackDisabled => true;
    public bool StoriesApiDisabled => true;
    public bool CloudFoundryDisabled => true;
    public bool ProServiceDisabled => true;
    public bool FromDiskAppTemplateDisabled => false;
    public bool AppSwitcherMenuDisabled => true;
    /// <summary>
    /// Team Server Git is off only here, and Subversion is off too, so this profile leaves neither
    /// Team Server option enabled.
    /// </summary>
    public bool TeamServerGitDisabled => true;
    public bool TeamServerSubversionDisabled => true;
    public bool DataHubDisabled => true;
    public bool StudioToStudioProCollaborationDisabled => true;
    public bool MyAppsTrainingDisabled => true;
    public bool MyAppsForumDisabled => true;
    public bool MyAppsAtlasUIDisabled => true;
    public bool MyAppsSupportDisabled => true;
    public bool MyAppsBlogDisabled => true;
    public bool MyAppsDownloadDisabled => true;
}
