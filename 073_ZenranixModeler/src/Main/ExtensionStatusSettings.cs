/*
 * Holds extension statuses keyed by string, starting empty instead of null.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.Main
{
    internal class ExtensionStatusSettings
    {
        public Dictionary<string, ExtensionStatus> Extensions { get; set; } = new Dictionary<string, ExtensionStatus>();
    }
}
