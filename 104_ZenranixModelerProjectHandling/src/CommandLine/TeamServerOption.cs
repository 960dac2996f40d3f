using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.ProjectHandling.CommandLine
{
    /// <summary>
    /// The Team Server project ID (a Guid) whose app is opened at startup.
    /// </summary>
    [Service]
    internal class TeamServerOption : IOptionDefinition
    {
        public string Name => "teamserver";
        public string Description => "Open the Team Server app with this project ID (signing in is needed).";
        public bool TakesValue => true;
        public bool IsHidden => false;
    }
}
