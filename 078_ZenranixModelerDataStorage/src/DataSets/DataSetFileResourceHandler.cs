/*
 * Keeps each data set's generated Java file in step with model operations through the versioned
 * file system updater: a move or rename moves the file, a delete removes it, and a restore reverts
 * it. Paths come from DataSetCode.GetDataSetFile made absolute against the module's container, so
 * they match where generation writes.
 */
using System;
using System.IO;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Internationalization;
using Zenranix.Modeler.Utility;

namespace Zenranix.Modeler.DataStorage.DataSets
{
    /// <summary>
    /// Service class for DataSetFileResourceHandler service.
    /// </summary>
    [Service]
    internal class DataSetFileResourceHandler : IFileResourceHandler
    {
        private readonly IVersionedFileSystemUpdater versionedFileSystemUpdater;

        public DataSetFileResourceHandler(IVersionedFileSystemUpdater versionedFileSystemUpdater)
        {
            this.versionedFileSystemUpdater = versionedFileSystemUpdater;
        }

        public bool CanHandle(IStorageUnit unit)
        {
            return unit is DataSet;
        }

        /// <summary>
        /// Nothing is moved when the old file is missing or the path is unchanged, and both cases
        /// report success.
        /// </summary>
        public bool UpdateFileSystemForMove(IStorageUnit unit, ActionMode mode, IModule oldContainer, string oldName, IModule newContainer, string newName)
        {
            DataSet dataSet = unit as DataSet;
            if (dataSet == null)
                throw new InvalidOperationException();

            string oldPath = GetAbsoluteFilePath(dataSet, oldContainer, oldName);
            if (!File.Exists(oldPath))
                return true;

            string newPath = GetAbsoluteFilePath(dataSet, newContainer, newName);
            if (oldPath == newPath) 
                return true;

            return versionedFileSystemUpdater.MoveFile(mode, "data set", oldPath, newPath);
        }

        /// <summary>
        /// Deletes the file only when exactly one Java-sourced data set in the module has this
        /// name, because data sets with the same name resolve to the same file path.
        /// </summary>
        public void UpdateFileSystemForDelete(IStorageUnit unit)
        {
            var dataSet = unit as DataSet;
            if (dataSet == null)
                throw new InvalidOperationException();

            // Delete the JAVA action only if this is the last data set
            if (dataSet.GetModule().GetDocuments<IDataSet>().Count(j => j.Source is JavaDataSetSource && j.Name == dataSet.Name) == 1)
                versionedFileSystemUpdater.DeleteFile("data set", GetAbsoluteFilePath(dataSet));
        }

        public void UpdateFileSystemForRestore(IStorageUnit unit)
        {
            var dataSet = unit as DataSet;
            if (!(unit is DataSet))
                throw new InvalidOperationException();

            // Reverts only when the file is missing, so an existing file is left as it is.
            string path = GetAbsoluteFilePath(dataSet);
            if (!File.Exists(path))
                versionedFileSystemUpdater.Revert(path);
        }

        /// <summary>
        /// The overrides let a move compute the path under either the old or the new module and
        /// name.
        /// </summary>
        private static string GetAbsoluteFilePath(DataSet dataSet, IModule moduleOverride = null, string nameOverride = null)
        {
            var module = moduleOverride ?? dataSet.GetModule();
            return module.Container.ToAbsolutePath(DataSetCode.GetDataSetFile(module, nameOverride ?? dataSet.Name));
        }
    }
}
