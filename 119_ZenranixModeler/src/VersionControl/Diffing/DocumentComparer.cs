/*
 * Compares two copies of one storage unit, a base file and a new file. The constructor loads the
 * unit with the same ID from each file into MPR units, and StatusDiffer runs over them the first
 * time either status query is made. The Lazy field keeps that result, so the diff runs once and
 * both query methods read the same list. GetBaseDocument and GetNewDocument open the matching
 * database on every call and return a freshly loaded unit.
 */
using System;
using System.Collections.Generic;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Storage.Mpr;
using Zenranix.Modeler.Storage.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.VersionControl.Status;

namespace Zenranix.Modeler.VersionControl.Diffing
{
	/// <summary>
	/// Provides methods that allow access to the overview document differences and individual
	/// object differences.
	///
	/// This implementation uses the <see cref="StatusDiffer"/> to get the document differences.
	/// </summary>
	public class DocumentComparer : IDocumentComparer
    {
        private readonly IStorageUnit storageUnit;
        private readonly string baseFilePath;
        private readonly string newFilePath;
        private readonly MprUnit baseMprUnit;
        private readonly MprUnit newMprUnit;
        /// <summary>
        /// Built from GetDocumentDifferences and read through Value. The default Lazy mode lets
        /// only one thread run the factory.
        /// </summary>
        private readonly Lazy<List<DocumentStatusItem>> documentDifferencesLazy;

        public DocumentComparer(IStorageUnit storageUnit, string baseFilePath, string newFilePath)
        {
            this.storageUnit = storageUnit;
            this.baseFilePath = baseFilePath;
            this.newFilePath = newFilePath;
            // Both files are read here with the unit ID of the given storage unit, so the differ
            // compares the same unit in each file.
            baseMprUnit = MprLoader.LoadUnit(baseFilePath, storageUnit.ID);
            newMprUnit = MprLoader.LoadUnit(newFilePath, storageUnit.ID);
            documentDifferencesLazy = new Lazy<List<DocumentStatusItem>>(GetDocumentDifferences);
        }

        public IStorageUnit GetBaseDocument()
        {
            // Opens the base file and loads a new unit on each call. Unlike the differences, the
            // result is not kept.
            return Database.Do(baseFilePath, false, db => new UnitLoader(db, true).LoadOneUnit(storageUnit.ID, storageUnit.StorageContainer));
        }

        public IStorageUnit GetNewDocument()
        {
            return Database.Do(newFilePath, false, db => new UnitLoader(db, true).LoadOneUnit(storageUnit.ID, storageUnit.StorageContainer));
        }

        public IReadOnlyList<IDocumentStatusItem> GetObjectStatusItems(Guid objectId)
        {
            // FindAll builds a new list on each call. The list is empty when no status item refers
            // to objectId.
            return documentDifferencesLazy.Value.FindAll(d => d.Object.ID == objectId);
        }

        public IReadOnlyList<IDocumentStatusItem> GetDocumentStatusItems()
        {
            return documentDifferencesLazy.Value;
        }

        private List<DocumentStatusItem> GetDocumentDifferences()
        {
            var differ = new StatusDiffer(baseMprUnit, newMprUnit);
            return differ.Run();
        }
    }
}
