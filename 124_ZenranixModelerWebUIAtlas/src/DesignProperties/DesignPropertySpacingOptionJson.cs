/*
 * Two plain data classes describe a spacing option: a name and variable, plus up to four per-side
 * values that each carry a class string and a list of old names.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.WebUI.Atlas.DesignProperties
{
    [UsedImplicitly]
    public class DesignPropertySpacingOptionJson
    {
        public string Name { get; set; }
        public string Variable { get; set; }

        /// <summary>
        /// Any side may be null, so callers check Top, Right, Bottom and Left before reading each
        /// one's Class.
        /// </summary>
        [CanBeNull]
        public DesignPropertySpacingValueJson Top { get; set; }

        [CanBeNull]
        public DesignPropertySpacingValueJson Right { get; set; }

        [CanBeNull]
        public DesignPropertySpacingValueJson Bottom { get; set; }

        [CanBeNull]
        public DesignPropertySpacingValueJson Left { get; set; }
    }

    [UsedImplicitly]
    public class DesignPropertySpacingValueJson
    {
        public string Class { get; set; }
        /// <summary>
        /// This has no initializer, so it stays null unless assigned.
        /// </summary>
        public string[] OldNames { get; set; }
    }
}
