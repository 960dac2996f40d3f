/*
 * Declares enable-git-support as a hidden command-line switch for experimental Git support.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Core.VersionControl
{
    [Service]
    public class GitSupportOption : IOptionDefinition
    {
        public string Name => "enable-git-support";

        public string Description => "Enable experimental Git support.";

        /// <summary>
        /// A bare flag: only its presence matters, and no argument follows it.
        /// </summary>
        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
