/*
 * Defines a hidden command-line flag that takes no value; when given, the merge wizard enables
 * reintegration and preselects it off the main line.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.VersionControl.MergeForm
{
    [Service]
    internal class SvnReintegrationMergeOption : IOptionDefinition
    {
        public string Name => "enable-svn-reintegrate";

        public string Description => "Enable SVN reintegration merge.";

        public bool TakesValue => false;

        public bool IsHidden => true;
    }
}
