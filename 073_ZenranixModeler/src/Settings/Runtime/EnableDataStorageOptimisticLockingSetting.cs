/*
 * Defines a hidden command-line flag "enable-optimistic-locking" that takes no value. Its
 * description says it allows optimistic locking to be enabled in the Runtime Settings dialog.
 */
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Settings.Runtime
{
    [Service]
    public class EnableDataStorageOptimisticLockingSetting : IOptionDefinition
    {
        public string Name => "enable-optimistic-locking";
        public string Description => "Enable setting to allow enabling optimistic locking in the Runtime Settings dialog";
        public bool TakesValue => false;
        public bool IsHidden => true;
    }
}
