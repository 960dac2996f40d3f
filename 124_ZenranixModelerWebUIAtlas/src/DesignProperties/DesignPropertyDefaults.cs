using System;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    /// <summary>
    /// What the design properties share by default: the group the properties pane shows the
    /// common properties of every widget in, which a design property's category must not take.
    /// </summary>
    internal static class DesignPropertyDefaults
    {
        public const string COMMON_GROUP_NAME = "Common";

        public static bool UsesCommonGroupName(string category)
        {
            return string.Equals((category ?? "").Trim(), COMMON_GROUP_NAME, StringComparison.OrdinalIgnoreCase);
        }
    }
}
