/*
 * Internal enum of ten link subjects, each tagged with a DescriptionAttribute string; for some
 * members that string differs from the member name, for example Marketplace carries app_store,
 * DataHub carries data_catalog and Docs carries help_page.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Core.View.AppSwitcher
{
    internal enum AppSwitcherExternalLinkSubject
    {
        [Description("zenranix_home")]
        ZenranixHome,

        [Description("studio_pro")]
        StudioPro,

        [Description("cloud")]
        Cloud,

        [Description("control_center")]
        ControlCenter,

        [Description("app_store")]
        Marketplace,

        [Description("data_catalog")]
        DataHub,

        [Description("academy")]
        Academy,

        [Description("help_page")]
        Docs,

        [Description("forum")]
        Forum,

        [Description("community")]
        Community
    }
}
