using System;
using System.Collections.Generic;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing
{
	/// <summary>
	/// For a given base and new document, stores the status overview and
	/// differences per modified document. Provides methods to query the differences
	/// that allow the UI to look up change status for given source document and
	/// object id.
	/// </summary>
	public interface IDocumentComparer
    {
        /// <summary>
        /// Gets the new version of the document.
        /// </summary>
        IStorageUnit GetNewDocument();

        /// <summary>
        /// Gets the base version of the document.
        /// </summary>
        IStorageUnit GetBaseDocument();

        /// <summary>
        /// Gets the status items per changed object.
        /// </summary>
        IReadOnlyList<IDocumentStatusItem> GetObjectStatusItems(Guid objectId);

        /// <summary>
        /// Gets the document-level change information to display in the overview.
        /// </summary>
        IReadOnlyList<IDocumentStatusItem> GetDocumentStatusItems();
    }

	/// <summary>
	/// Factory to create an instance of an <see cref="IDocumentComparer"/>.
	/// </summary>
	public interface IDocumentComparerFactory
    {
        /// <summary>
        /// Create a <see cref="IDocumentComparer"/> for the current server version and the locally modified version
        /// of the <see cref="IStorageUnit"/> of which the given <see cref="ISupportsTreeDiff"/> is a part.
        /// </summary>
        IDocumentComparer Create(ISupportsTreeDiff diffable);

        /// <summary>
        /// Create a <see cref="IDocumentComparer"/> for the current server version and the locally modified version
        /// of the given <see cref="IStorageUnit"/>.
        /// </summary>
        IDocumentComparer Create(IStorageUnit storageUnit);

        /// <summary>
        /// Create a <see cref="IDocumentComparer"/> for the given files that contain the server and the locally modified versions
        /// of the given <see cref="IStorageUnit"/>.
        /// </summary>
        IDocumentComparer Create(IStorageUnit storageUnit, string baseFilePath, string newFilePath);
    }
}
