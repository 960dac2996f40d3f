/*
 * Caches parsed raster images keyed by the SHA-1 hash of their bytes, so that repeated requests
 * for the same data return the cached Image. The cache is emptied when a project closes while the
 * application keeps running.
 */
namespace Zenranix.Modeler.Core.View.Images;

using System.Collections.Concurrent;
using System.Security.Cryptography;
using Eto.Drawing;
using Zenranix.Modeler.Images;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;

[Service]
internal class DesignTimeImageCache : IDesignTimeImageCache
{
    private readonly IImageParser imageParser;
    /// <summary>
    /// The structural comparer makes two hash arrays match by their contents, not by array
    /// reference.
    /// </summary>
    private readonly ConcurrentDictionary<byte[], Image> imageCache = new (StructuralEqualityComparer<byte[]>.Default);

    public DesignTimeImageCache(IProjectManager projectManager, IImageParser imageParser)
    {
        this.imageParser = imageParser;

        projectManager.ProjectClosed += (_, applicationIsClosing) =>
        {
            if (!applicationIsClosing) {
                imageCache.Clear();
            }
        };
    }

    public Image? GetOrCreateImage(byte[] imageData)
    {
        // Null or empty data returns null without parsing or hashing.
        if (imageData == null || imageData.Length == 0) { return null; }

        if (imageParser.IsSvgImage(imageData)) {
            throw new NotSupportedException($"Caching of SVG images is not supported.");
        }

        using var sha1 = SHA1.Create();
        var imageHash = sha1.ComputeHash(imageData);
        return imageCache.GetOrAdd(imageHash, imageParser.Parse(imageData, false));
    }

    public int Count => imageCache.Count;
}
