/*
 * Maps the App Store service's generated enum and string values onto the shell's own PricingType,
 * AppType and PublisherType. The service gives each response type its own generated enum, so each
 * mapping appears once per enum with the same case table. All methods are static and keep no
 * state. AppOverviewDataSource calls them while it turns GetApps results into MxAppOverview
 * objects.
 */
using Zenranix.Modeler.WindowsShell.AppStoreService;

namespace Zenranix.Modeler.WindowsShell
{
    public static class Conversions
    {
        /// <summary>
        /// Only the exact, case-sensitive string "Me" gives Employee. Any other text, including
        /// null or "me", gives Organisation. AppOverviewDataSource passes "Me" when an app has no
        /// version view, so such apps count as Employee.
        /// </summary>
        public static PublisherType GetPublisherType(string publishedByType)
        {
            return (publishedByType == "Me") ? PublisherType.Employee : PublisherType.Organisation;
        }

        /// <summary>
        /// Each named member maps to the AppType of the same name. Any value without a case falls
        /// to Unknown rather than throwing.
        /// </summary>
        public static AppType GetAppType(GetAppResponseResultAppTypeView type)
        {
            switch (type)
            {
                case GetAppResponseResultAppTypeView.Module:
                    return AppType.Module;
                case GetAppResponseResultAppTypeView.Project:
                    return AppType.Project;
                case GetAppResponseResultAppTypeView.Widget:
                    return AppType.Widget;
                case GetAppResponseResultAppTypeView.Theme:
                    return AppType.Theme;
                case GetAppResponseResultAppTypeView.AppService:
                    return AppType.AppService;
                default:
                    return AppType.Unknown;
            }
        }

        /// <summary>
        /// Uses the same table as the GetAppResponse overload, here for entries of a GetApps list,
        /// and unmatched values again give Unknown.
        /// </summary>
        public static AppType GetAppType(GetAppsResponseAppsAppTypeView type)
        {
            switch (type)
            {
                case GetAppsResponseAppsAppTypeView.Module:
                    return AppType.Module;
                case GetAppsResponseAppsAppTypeView.Project:
                    return AppType.Project;
                case GetAppsResponseAppsAppTypeView.Widget:
                    return AppType.Widget;
                case GetAppsResponseAppsAppTypeView.Theme:
                    return AppType.Theme;
                case GetAppsResponseAppsAppTypeView.AppService:
                    return AppType.AppService;
                default:
                    return AppType.Unknown;
            }
        }

        /// <summary>
        /// Uses the same table for older-version entries, so version lists report app kinds the
        /// same way as the overview.
        /// </summary>
        public static AppType GetAppType(GetOlderVersionsResponseAppVersionViewsAppTypeView appType)
        {
            switch (appType)
            {
                case GetOlderVersionsResponseAppVersionViewsAppTypeView.Module:
                    return AppType.Module;
                case GetOlderVersionsResponseAppVersionViewsAppTypeView.Project:
                    return AppType.Project;
                case GetOlderVersionsResponseAppVersionViewsAppTypeView.Widget:
                    return AppType.Widget;
                case GetOlderVersionsResponseAppVersionViewsAppTypeView.Theme:
                    return AppType.Theme;
                case GetOlderVersionsResponseAppVersionViewsAppTypeView.AppService:
                    return AppType.AppService;
                default:
                    return AppType.Unknown;
            }
        }

        /// <summary>
        /// Request_Information becomes Ask. Free and every unmatched value become Free, so an
        /// unknown pricing value never shows as Ask.
        /// </summary>
        public static PricingType GetPricingType(GetAppResponseResultPricing pricing)
        {
            switch (pricing)
            {
                case GetAppResponseResultPricing.Free:
                    return PricingType.Free;
                case GetAppResponseResultPricing.Request_Information:
                    return PricingType.Ask;
                default:
                    return PricingType.Free;
            }
        }

        /// <summary>
        /// Applies the same mapping to GetApps list entries: Request_Information gives Ask, and
        /// anything else gives Free.
        /// </summary>
        public static PricingType GetPricingType(GetAppsResponseAppsPricing pricing)
        {
            switch (pricing)
            {
                case GetAppsResponseAppsPricing.Free:
                    return PricingType.Free;
                case GetAppsResponseAppsPricing.Request_Information:
                    return PricingType.Ask;
                default:
                    return PricingType.Free;
            }
        }

        /// <summary>
        /// Returns the constant "None" and never reads supportType, so every app built through this
        /// method shows that support type.
        /// </summary>
        public static string GetSupportType(string supportType)
        {
            return "None";
        }
    }
}
