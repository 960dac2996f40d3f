/*
 * Declares a hidden command-line switch, expand-tree-column, that takes no value;
 * FeatureFlags.ExpandTreeColumn reports whether it was given.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Controls.FeatureFlags
{
    [Service]
    public class ExpandTreeColumnOption : IOptionDefinition
    {
        public string Name => "expand-tree-column";
        public string Description => "Set the expand for tree column to true to support right-align. This feature does not work properly when used with docking feature.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
