/*
 * Brings a project file up to the running modeler's schema and product version without asking the
 * user. IsConversionNeeded reads the file's metadata through the database manager. When a
 * conversion is needed, SilentlyConvert loads the project, converts its model and saves it back to
 * the same path.
 */
using System;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Utility.Versioning;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class RevConverter : IRevConverter
    {
        private readonly IProjectSaver projectSaver;
        private readonly IProjectFileLoader projectFileLoader;
        private readonly IDatabaseManager databaseManager;

        public RevConverter(IProjectSaver projectSaver, IProjectFileLoader projectFileLoader, IDatabaseManager databaseManager)
        {
            this.projectSaver = projectSaver;
            this.projectFileLoader = projectFileLoader;
            this.databaseManager = databaseManager;
        }

        public void SilentlyConvertIfNeeded(IProgressInfo info, string filePath)
        {
            if (IsConversionNeeded(filePath))
                SilentlyConvert(info, filePath);
        }

        public bool IsConversionNeeded(string filePath)
        {
            try
            {
                var metadata = databaseManager.RetrieveMetadata(filePath);
                // Conversion is needed when the stored schema differs, or when the stored product
                // version text differs from the running one even though the schema matches.
                return !metadata.IsSchemaIdentical || metadata.ProductVersion != Zenranix.Modeler.Main.ModelerVersion.GetVersionText();
            }
            catch (StorageException)
            {
                // A file whose metadata cannot be read counts as needing no conversion, so
                // SilentlyConvertIfNeeded leaves it alone instead of throwing.
                return false;
            }
        }

        private void SilentlyConvert(IProgressInfo info, string filePath)
        {
            var loadResult = this.projectFileLoader.Load(info, filePath, false);
            if (loadResult.Status == LoadResultStatus.Success)
            {
                // The project is saved only when ConvertProject returns true; metadata is read
                // again here so the save keeps the file's existing database format.
                if (loadResult.Project.ConvertProject(filePath, ConversionMode.ModelOnly))
                {
                    var metaData = databaseManager.RetrieveMetadata(filePath);
                    this.projectSaver.SaveProject(loadResult.Project, filePath, metaData.DatabaseFormat, null, info);
                }
            }
            else if (loadResult.Status == LoadResultStatus.Error)
            {
                // Load statuses other than Success and Error return without converting or
                // throwing.
                throw new InvalidOperationException("Failed to convert the file '" + filePath + "'.", loadResult.Exception);
            }
        }
    }
}
