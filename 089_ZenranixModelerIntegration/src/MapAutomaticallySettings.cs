/*
 * Options for automatic mapping: overwrite is on by default, the log is off, and image data is
 * optional.
 */
using Zenranix.Common;

namespace Zenranix.Modeler.Integration
{
    public class MapAutomaticallySettings
    {
        public bool AllowOverwrite { get; set; } = true;
        public bool ShowLog { get; set; }

        [CanBeNull]
        public byte[] ImageData { get; set; }
    }
}
