using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    /// <summary>
    /// One design property of a widget type as JSON: a toggle (with its class), a dropdown or
    /// toggle button group (with its options), a color picker or a spacing (margins and paddings).
    /// </summary>
    [UsedImplicitly]
    internal class DesignPropertyJson
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Description { get; set; }

        [CanBeNull]
        public string Category { get; set; }

        /// <summary>
        /// The class a toggle adds when it is on.
        /// </summary>
        [CanBeNull]
        public string Class { get; set; }

        [CanBeNull]
        public DesignPropertyOptionJson[] Options { get; set; }

        public bool MultiSelect { get; set; }

        [CanBeNull]
        public DesignPropertySpacingOptionJson[] Margin { get; set; }

        [CanBeNull]
        public DesignPropertySpacingOptionJson[] Padding { get; set; }

        /// <summary>
        /// The names the property had before, so stored values under those names still apply.
        /// </summary>
        [CanBeNull]
        public string[] OldNames { get; set; }
    }

    /// <summary>
    /// One option of a dropdown or toggle button group design property, and the class it adds.
    /// </summary>
    [UsedImplicitly]
    internal class DesignPropertyOptionJson
    {
        public string Name { get; set; }
        public string Class { get; set; }

        [CanBeNull]
        public string[] OldNames { get; set; }
    }
}
