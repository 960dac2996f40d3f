/*
 * Caches Eto images parsed from image bytes. Entries are keyed by a SHA-1 digest of those bytes
 * plus the requested result type, not by the MxImage object, so two images with equal bytes share
 * one parsed result per type. As in the legacy cache, closing a project clears the map unless the
 * modeler itself is closing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.Utility;
using System.Security.Cryptography;

namespace Zenranix.Modeler.Images
{
    [Service]
    internal class MxImageCache : IMxImageCache
    {
        private readonly ConcurrentDictionary<byte[], object> images;
        private readonly IImageParser imageParser;

        public MxImageCache(IProjectManager projectManager, IImageParser imageParser)
        {
            // Digest arrays are compared by content through the structural comparer. Otherwise two
            // separately computed digests of the same bytes would be different keys.
            images = new ConcurrentDictionary<byte[], object>(StructuralEqualityComparer<byte[]>.Default);
            this.imageParser = imageParser;
            projectManager.ProjectClosed += OnProjectClosed;
        }

        private void OnProjectClosed(IProject project, bool modelerIsClosing)
        {
            if (!modelerIsClosing)
            {
                images.Clear();
            }
        }

        public Eto.Drawing.Image? GetImage(MxImage? mxImage) => 
            GetImage(mxImage, image => imageParser.Parse(image.ImageData));

        /// <summary>
        /// A null image returns null. Otherwise the factory runs only when the key is missing, and
        /// the stored object is cast back to T with as.
        /// </summary>
        public T? GetImage<T>(MxImage? mxImage, Func<MxImage, T> valueFactory) where T: class
        {
            if (mxImage == null)
            {
                return default(T);
            }
            // first compute hash of the type T
            var inputTypeHash = BitConverter.GetBytes(typeof(T).GetHashCode());
            // The digest covers the image bytes first, then the four bytes of
            // typeof(T).GetHashCode(). So asking for an Eto image and some other type from the
            // same bytes yields two separate keys.
            using var hashAlgorithm = SHA1.Create();
            // transform both the image and type identifier
            hashAlgorithm.TransformBlock(mxImage.ImageData, 0, mxImage.ImageData.Length, null, 0);
            // The type bytes go in as the final block, after which Hash holds the finished digest
            // used as the key.
            hashAlgorithm.TransformFinalBlock(inputTypeHash, 0, inputTypeHash.Length);
            // hash the result
            return images.GetOrAdd(hashAlgorithm.Hash, (_) => valueFactory.Invoke(mxImage)) as T;
        }
    }
    
    /// <summary>
    /// Delegates equality and hashing to the framework's structural comparer, so arrays with equal
    /// elements count as equal.
    /// </summary>
    internal class StructuralEqualityComparer<T> : IEqualityComparer<T>
    {
        private static StructuralEqualityComparer<T> defaultComparer;

        public bool Equals(T obj1, T obj2)
        {
            return System.Collections.StructuralComparisons.StructuralEqualityComparer.Equals(obj1, obj2);
        }

        public int GetHashCode(T obj)
        {
            return System.Collections.StructuralComparisons.StructuralEqualityComparer.GetHashCode(obj);
        }

        public static StructuralEqualityComparer<T> Default =>
            defaultComparer ?? (defaultComparer = new StructuralEqualityComparer<T>());
    }
}
