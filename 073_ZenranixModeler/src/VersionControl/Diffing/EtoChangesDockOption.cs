using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.VersionControl.Diffing
{
    /// <summary>
    /// This toggles the use of the EtoChangesDock.
    /// It is only enabled at /enable-eto-changes-dock.
    /// </summary>
    [Service]
    public class EtoChangesDockOption : IOptionDefinition
    {
        /// <summary>
        /// Hidden switch that takes no value; its presence on the command line alone turns the dock
        /// on.
        /// </summary>
        public string Name => "enable-eto-changes-dock";
        public string Description => "Enable cross-platform version of changes dock.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
