using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ProjectHandling.CommandLine
{
    /// <summary>
    /// The Marketplace app ID (a Guid) to create a new app from at startup.
    /// </summary>
    [Service]
    internal class AppStoreOption : IOptionDefinition
    {
        public string Name => "appstore";
        public string Description => "Create a new app from the Marketplace app with this ID (signing in is needed).";
        public bool TakesValue => true;
        public bool IsHidden => false;
    }
}
