/*
 * Holds one clipboard payload tagged with a Guid. The payload is either a views document, or a
 * module with its storage objects and per-object byte data. Every TryGet method returns true only
 * when the id matches and that part was supplied. Otherwise it sets the out value to null and
 * returns false. All fields are readonly, so new clipboard content needs a new instance.
 */
using Zenranix.Modeler.Storage;

namespace Zenranix.Modeler.Core.View.Clipboard
{
    internal class ClipboardCache
    {
        private readonly Guid cachedId;
        private readonly IModule cachedModule;
        private readonly IList<IStorageObject> cachedObjects;
        private readonly ClipboardDocumentWithViews cachedViews;
        private readonly IDictionary<IStorageObject, byte[]> cachedFileMapping;

        /// <summary>
        /// Sets only the id. Fields that a public constructor leaves unset stay null, and the
        /// TryGet methods use that to tell which kind of payload is held.
        /// </summary>
        private ClipboardCache(Guid id)
        {
            this.cachedId = id;
        }

        public ClipboardCache(Guid id, ClipboardDocumentWithViews views)
            : this(id)
        {
            this.cachedViews = views;
        }

        /// <summary>
        /// The list and dictionary are stored by reference, so later changes the caller makes to
        /// them are visible through this cache.
        /// </summary>
        public ClipboardCache(Guid id, IModule module, IList<IStorageObject> objects, IDictionary<IStorageObject, byte[]> fileMapping)
            : this(id)
        {
            cachedModule = module;
            cachedObjects = objects;
            cachedFileMapping = fileMapping;
        }

        /// <summary>
        /// Example: a cache built with views for id X returns false from TryGetModule(X) because
        /// cachedModule is null. Any other id also returns false.
        /// </summary>
        public bool TryGetModule(Guid id, out IModule module)
        {
            if (cachedId == id && cachedModule != null)
            {
                module = cachedModule;
                return true;
            }

            module = null;
            return false;
        }

        public bool TryGetObjects(Guid id, out IList<IStorageObject> objects)
        {
            if (cachedId == id && cachedObjects != null)
            {
                objects = cachedObjects;
                return true;
            }

            objects = null;
            return false;
        }

        public bool TryGetViews(Guid id, out ClipboardDocumentWithViews views)
        {
            if (cachedId == id && cachedViews != null)
            {
                views = cachedViews;
                return true;
            }

            views = null;
            return false;
        }

        public bool TryGetFileMapping(Guid id, out IDictionary<IStorageObject, byte[]> fileMapping)
        {
            if (cachedId == id && cachedFileMapping != null)
            {
                fileMapping = cachedFileMapping;
                return true;
            }

            fileMapping = null;
            return false;
        }
    }
}
