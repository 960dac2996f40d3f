/*
 * Builds document comparers. The first two Create overloads narrow down to the three-argument
 * overload. The one taking only a storage unit uses the open project's file as the new path. It
 * asks the base file cache manager for the matching base path. The class is marked as a service
 * and receives both managers through its constructor.
 */
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.VersionControl.Diffing
{
	/// <summary>
	/// Factory to create an instance of <see cref="IDocumentComparer"/>.
	/// </summary>
	[Service]
    class DocumentComparerFactory : IDocumentComparerFactory
    {
        private readonly IProjectManager projectManager;
        private readonly IBaseFileCacheManager baseFileCacheManager;

        public DocumentComparerFactory(IProjectManager projectManager, IBaseFileCacheManager baseFileCacheManager)
        {
            this.projectManager = projectManager;
            this.baseFileCacheManager = baseFileCacheManager;
        }

        public IDocumentComparer Create(ISupportsTreeDiff diffable)
        {
            // The diffable item has to be a storage unit itself. The check comes before the cast
            // on the next line.
            Validate.Argument(diffable is IStorageUnit, "diffable", "Diffable item must be an IStorageUnit.");
            return Create((IStorageUnit)diffable);
        }

        public IDocumentComparer Create(IStorageUnit storageUnit)
        {
            // ThrowIfNull guards against there being no current project.
            var project = projectManager.Project.ThrowIfNull();
            string newPath = project.FilePath;
            // The base path is derived from the project's file path, so both sides refer to the
            // same project.
            string basePath = baseFileCacheManager.GetBaseFilePath(newPath);

            return Create(storageUnit, basePath, newPath);
        }

        public IDocumentComparer Create(IStorageUnit storageUnit, string baseFilePath, string newFilePath)
        {
            return new DocumentComparer(storageUnit, baseFilePath, newFilePath);
        }
    }
}
