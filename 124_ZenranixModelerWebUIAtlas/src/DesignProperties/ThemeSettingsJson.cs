using System.Collections.Generic;
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    /// <summary>
    /// A theme settings file as JSON (atlas.json, or the settings of one platform before it): the
    /// CSS files the client loads and the design properties per widget type.
    /// </summary>
    [UsedImplicitly]
    internal class ThemeSettingsJson
    {
        [CanBeNull]
        public string[] CssFiles { get; set; }

        /// <summary>
        /// The design properties of each widget type, keyed by the type's name.
        /// </summary>
        [CanBeNull]
        public Dictionary<string, DesignPropertyJson[]> DesignProperties { get; set; }
    }
}
