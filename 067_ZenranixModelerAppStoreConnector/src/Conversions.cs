/*
 * Turns enum and string fields from App Store service responses into the connector's own
 * PublisherType, AppType and PricingType values, plus a constant support type. Every method is
 * static, keeps no state and reads only its argument, so callers can use them in any order while
 * copying a response into a model. Each switch ends in a default branch instead of throwing, so a
 * response carrying a value that has no case still converts.
 */
using Zenranix.Modeler.AppStoreConnector.AppStoreService;
using Zenranix.Modeler.AppStoreConnector.Proxies;

namespace Zenranix.Modeler.AppStoreConnector
{
    /// <summary>
    /// Maps the App Store service's generated types onto the connector's model types. Each response
    /// declares its own enum, so there is one overload per response; unmapped app types give
    /// Unknown and unmapped pricing gives Free.
    /// </summary>
    public static class Conversions
    {
        /// <summary>
        /// Only the exact string "Me" yields Employee; any other value yields Organisation.
        /// </summary>
        public static PublisherType GetPublisherType(string publishedByType)
        {
            // The comparison is ordinal and case-sensitive, so "me" or " Me" gives Organisation. A
            // null string also fails the equality test and gives Organisation rather than
            // throwing.
            return (publishedByType == "Me") ? PublisherType.Employee : PublisherType.Organisation;
        }

        /// <summary>
        /// Handles the single-app response. Each case pairs a member of the response enum with the
        /// AppType member of the same name, so a new pair has to be added in all three overloads to
        /// keep them consistent.
        /// </summary>
        public static AppType GetAppType(GetAppResponseAppVersionViewAppTypeView type)
        {
            switch (type)
            {
                case GetAppResponseAppVersionViewAppTypeView.Module:
                    return AppType.Module;
                case GetAppResponseAppVersionViewAppTypeView.Project:
                    return AppType.Project;
                case GetAppResponseAppVersionViewAppTypeView.Widget:
                    return AppType.Widget;
                case GetAppResponseAppVersionViewAppTypeView.Theme:
                    return AppType.Theme;
                case GetAppResponseAppVersionViewAppTypeView.AppService:
                    return AppType.AppService;
                // Reached for any value without a case, including an integer cast to the enum that
                // names no member.
                default:
                    return AppType.Unknown;
            }
        }

        /// <summary>
        /// Same mapping for apps in a list response. Its enum is a separate type, so the GetApp
        /// overload cannot accept it.
        /// </summary>
        public static AppType GetAppType(GetAppsResponseAppVersionViewAppTypeView type)
        {
            switch (type)
            {
                case GetAppsResponseAppVersionViewAppTypeView.Module:
                    return AppType.Module;
                case GetAppsResponseAppVersionViewAppTypeView.Project:
                    return AppType.Project;
                case GetAppsResponseAppVersionViewAppTypeView.Widget:
                    return AppType.Widget;
                case GetAppsResponseAppVersionViewAppTypeView.Theme:
                    return AppType.Theme;
                case GetAppsResponseAppVersionViewAppTypeView.AppService:
                    return AppType.AppService;
                default:
                    return AppType.Unknown;
            }
        }

        /// <summary>
        /// Handles the older-versions response. Its enum type name carries Views, so it differs
        /// from the parameter types of the other two overloads.
        /// </summary>
        public static AppType GetAppType(GetOlderVersionsResponseAppVersionViewsAppTypeView type)
        {
            switch (type)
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
        /// Request_Information is the only value that maps to Ask. Free and every other value,
        /// listed or not, yield Free.
        /// </summary>
        public static PricingType GetPricingType(GetAppResponseAppVersionViewPricing pricing)
        {
            switch (pricing)
            {
                case GetAppResponseAppVersionViewPricing.Free:
                    return PricingType.Free;
                case GetAppResponseAppVersionViewPricing.Request_Information:
                    return PricingType.Ask;
                default:
                    return PricingType.Free;
            }
        }

        /// <summary>
        /// List-response counterpart with the same two outcomes: Request_Information gives Ask, and
        /// everything else gives Free.
        /// </summary>
        public static PricingType GetPricingType(GetAppsResponseAppVersionViewPricing pricing)
        {
            switch (pricing)
            {
                case GetAppsResponseAppVersionViewPricing.Free:
                    return PricingType.Free;
                case GetAppsResponseAppVersionViewPricing.Request_Information:
                    return PricingType.Ask;
                default:
                    return PricingType.Free;
            }
        }

        /// <summary>
        /// Every listing reports "None" for its support type.
        /// </summary>
        public static string GetSupportType(string supportType)
        {
            return "None";
        }
    }
}
