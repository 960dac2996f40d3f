/*
 * Defines a hidden command-line option named "enable-lib-git-2" that takes no value, so it works
 * as a switch, and marks it with the Service attribute.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.VersionControl.Git.Services.Repository
{
    [Service]
    public class LibGit2EnabledOptionDefinition : IOptionDefinition
    {
        public string Name => "enable-lib-git-2";

        public string Description => "Propagates all Git specific requests through LibGit2 library";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
