/*
 * Parses an image's bytes into a System.Drawing image and keeps the result per MxImage in a
 * concurrent dictionary, so later lookups reuse it. The constructor subscribes to ProjectClosed,
 * which empties the cache when a project closes but not when the whole modeler is closing.
 */
using System.Collections.Concurrent;
using System.Drawing;
using System.Runtime.Versioning;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.Images
{
    /// <inheritdoc />
    /// <summary>
    /// Service to load MxImage data to Legacy System.Drawing.Image. Supports caching loaded data.
    /// </summary>
    [Service]
    [SupportedOSPlatform("windows")]
    public class LegacyMxImageCache : ILegacyMxImageCache
    {
        private readonly ILegacyImageParser legacyImageParser;
        private readonly ConcurrentDictionary<MxImage, Image> legacyImages;

        public LegacyMxImageCache(IProjectManager projectManager, ILegacyImageParser legacyImageParser)
        {
            this.legacyImageParser = legacyImageParser;
            legacyImages = new ConcurrentDictionary<MxImage, Image>();
            projectManager.ProjectClosed += OnProjectClosed;
        }

        private void OnProjectClosed(IProject project, bool modelerIsClosing)
        {
            if (!modelerIsClosing)
            {
                legacyImages.Clear();
            }
        }

        /// <summary>
        /// A null image returns null and never touches the cache. Under concurrent first calls,
        /// GetOrAdd may run the parser more than once, but only one result is stored.
        /// </summary>
        public Image? GetLegacyImage(MxImage? mxImage) => mxImage == null ? null : 
            legacyImages.GetOrAdd(mxImage, mxm => legacyImageParser.Parse(mxm.ImageData, true));
    }
}
