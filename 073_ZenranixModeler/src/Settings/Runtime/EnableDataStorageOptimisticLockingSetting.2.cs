using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.CommandLine;

namespace Zenranix.Modeler.Settings.Runtime
{
    /// <summary>
    /// Setting to enable the UI setting for enabling Optimistic Locking. Optionally, it enables the Optimistic Locking as well.  
    /// </summary>
    [Service]
    public class EnableDataStorageOptimisticLockingSetting : IOptionDefinition
    {
        /// <summary>
        /// Name of command (enable-optimistic-locking)
        /// </summary>
        public string Name => "enable-optimistic-locking";

        /// <summary>
        /// Command description
        /// </summary>
        public string Description => "Enable setting to allow enabling optimistic locking in the Runtime Settings dialog";

        /// <summary>
        /// This command does not take value
        /// </summary>
        public bool TakesValue => false;

        /// <summary>
        /// This command is hidden from user
        /// </summary>
        public bool IsHidden => true;
    }
}
