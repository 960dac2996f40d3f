/*
 * Exposes one shared list of fourteen startup image resolutions as (width, height, scale) tuples
 * for callers to iterate; nothing here computes or filters them.
 */
using System.Collections.Generic;

namespace Zenranix.Modeler.WebUI.Deployment
{
    /// <summary>
    /// Every entry is portrait, with width below height, and has a scale of 2 or 3.
    /// </summary>
    public static class StartupImageHelpers
    {
        // All iOS device resolutions (width, height, scale)
        public static readonly List<(int width, int height, int scale)> KnownSizes =
            new List<(int width, int height, int scale)>
            {
                (2048, 2732, 2),
                (1668, 2388, 2),
                (1668, 2224, 2),
                (1620, 2160, 2),
                (1536, 2048, 2),
                (1284, 2778, 3),
                (1170, 2532, 3),
                (1080, 2340, 3),
                (1242, 2688, 3),
                (828, 1792, 2),
                (1125, 2436, 3),
                (750, 1334, 2),
                (1242, 2208, 3),
                (640, 1136, 2)
            };
    }
}
