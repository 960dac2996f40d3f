/*
 * Declares the visible command-line switch allow-large-mpr-file-commit, which takes no value, and
 * registers it as a service option definition.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.VersionControl.FeatureFlags;

[Service]
public class AllowLargeMprFileCommit : IOptionDefinition
{
    public string Name => "allow-large-mpr-file-commit";
    public string Description => "Allows large MPR file to commit";
    public bool TakesValue => false;
    public bool IsHidden => false;

}
