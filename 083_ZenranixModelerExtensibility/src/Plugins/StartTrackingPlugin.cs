/*
 * Starts extension tracking on every sync at weight -100, below the extension plugin's 20, so each
 * registry's loaded keys are recorded for the later comparison.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Main.FileSystems;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Extensibility.Plugins
{
    [Service]
    internal class StartTrackingPlugin : FileSystemPluginBase
    {
        private readonly ILoadedExtensionsTracker _loadedExtensionsTracker;
        public override int Weight => -100;

        public StartTrackingPlugin(ILoadedExtensionsTracker loadedExtensionsTracker)
        {
            this._loadedExtensionsTracker = loadedExtensionsTracker;
        }

        public override bool Synchronize(IProject project, SynchronizeMode mode)
        {
            // The previous snapshot is cleared first, so each sync compares against fresh keys.
            this._loadedExtensionsTracker.StartTrackingLoadedExtensions();
            return true;
        }
    }
}
