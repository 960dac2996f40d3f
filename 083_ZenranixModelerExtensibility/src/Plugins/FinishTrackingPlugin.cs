/*
 * Ends extension tracking on every sync at weight int.MaxValue, so the tracker compares registry
 * contents with its earlier snapshot and notifies the providers whose loaded keys changed.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Plugins
{
    [Service]
    internal class FinishTrackingPlugin : FileSystemPluginBase
    {
        private readonly ILoadedExtensionsTracker _loadedExtensionsTracker;
        public override int Weight => int.MaxValue;

        public FinishTrackingPlugin(ILoadedExtensionsTracker loadedExtensionsTracker)
        {
            this._loadedExtensionsTracker = loadedExtensionsTracker;
        }

        public override bool Synchronize(IProject project, SynchronizeMode mode)
        {
            // Relies on a snapshot taken earlier for every registry type; the tracker indexes it
            // by type.
            _loadedExtensionsTracker.FinishTrackingLoadedExtensions();
            return true;
        }
    }
}
