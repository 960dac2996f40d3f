using System;

namespace Zenranix.Modeler.Microflows.Actions {
    /// <summary>
    /// Defines a bitmask of locations where a certain microflow action can be used.
    /// </summary>
    [Flags]
    public enum AllowedIn {
        /// <summary>
        /// Flag values are distinct bits, so they can be combined, for example Microflows |
        /// Nanoflows = 5.
        /// </summary>
        Microflows = 1,
        Rules = 1 << 1,
        Nanoflows = 1 << 2
    }
}
