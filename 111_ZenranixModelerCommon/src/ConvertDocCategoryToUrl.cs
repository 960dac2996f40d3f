/*
 * Supplies documentation link fragments as static strings read by name, each a relative path, and
 * some carry a #section anchor.
 */
namespace Zenranix.Modeler.Common
{
    public static class ConvertDocCategoryToUrl
    {
        public static string StudioProNavigation => "consistency-errors-navigation";
        public static string StudioProPages => "consistency-errors-pages";
        public static string ThemeMigrationAtlas => "moving-from-atlas-2-to-3";
        public static string ThemeMigrationGeneric => "migration-dom-issues";
        /// <summary>
        /// A leading ../ climbs one level above the base the fragment is resolved against, unlike
        /// the bare names above.
        /// </summary>
        public static string ThemeIndexCustomizing => "../howto/front-end/customize-styling-new/#custom-web";
        public static string NativeNavigation => "native-navigation";
        public static string ManagedDependenciesTroubleshooting => "managed-dependencies/#8-troubleshooting";
        public static string CustomAuthentication => "published-odata-services/#authentication-microflow";
        public static string ViewEntitiesSorting => "use-view-entities/#sorting";

        /// <summary>
        /// Unlike the getters above, these two are public static fields.
        /// </summary>
        public static string ScheduledEventMigration = "scheduled-events#migration";
        public static string SvnToGitMigration = "../developerportal/collaborate/migrate-to-git";
    }
}
