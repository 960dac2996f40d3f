/*
 * Defines a hidden command-line option named enable-server-side-paging that takes no value,
 * registered through the Service attribute.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Projects
{
    /// <summary>
    /// This toggles use of Server-Side Paging.
    /// </summary>
    [Service] 
    public class EnableServerSidePagingOption : IOptionDefinition
    {
        public string Name => "enable-server-side-paging";
        public string Description => "Enable the Server-Side Paging feature";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
