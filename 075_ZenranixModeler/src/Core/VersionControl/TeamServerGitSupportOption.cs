/*
 * Defines a hidden command-line flag, enable-team-server-git, that takes no value and switches on
 * experimental team server Git support.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.VersionControl
{
    [Service]
    public class TeamServerGitSupportOption : IOptionDefinition
    {
        public string Name => "enable-team-server-git";
        public string Description => "Enable experimental team server Git support.";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
