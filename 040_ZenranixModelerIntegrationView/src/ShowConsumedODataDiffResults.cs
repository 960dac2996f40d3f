/*
 * Declares a hidden command-line flag, show-odata-diff-results, that takes no value and is marked
 * with the Service attribute.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Integration.View
{
    [Service]
    internal class ShowConsumedODataDiffResults : IOptionDefinition
    {
        public string Name => "show-odata-diff-results";
        public string Description => "Shows the list of changes for the consumed OData service document elements.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
