/*
 * Declares the hidden "enable-simple-progress" flag option, which takes no value; ProgressSettings
 * checks whether it was specified.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;
using Zenranix.Modeler.Utility.DIContainer;

namespace Zenranix.Modeler.UIFramework.Progress;

[Service]
public class SimpleProgressOption : IOptionDefinition
{
    public string Name => "enable-simple-progress";
    public string Description => "Enable simple progress dialog";
    public bool TakesValue => false;
    public bool IsHidden => true;
}
