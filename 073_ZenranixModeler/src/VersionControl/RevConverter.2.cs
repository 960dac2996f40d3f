/*
 * Converts a project file in place when its stored metadata shows a different schema or modeler
 * version. It loads the project, converts the model and saves it back without asking the user.
 */
using System;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects.Conversions;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Main;

namespace Zenranix.Modeler.VersionControl
{
    [Service]
    internal class RevConverter : IRevConverter
    {
        private readonly IProjectSaver projectSaver;
        private readonly IProjectFileLoader projectFileLoader;

        public RevConverter(IProjectSaver projectSaver, IProjectFileLoader projectFileLoader)
        {
            this.projectSaver = projectSaver;
            this.projectFileLoader = projectFileLoader;
        }

        public void SilentlyConvertIfNeeded(IProgressInfo info, string filePath)
        {
            if (IsConversionNeeded(filePath))
            {
                SilentlyConvert(info, filePath);
            }
        }

        /// <summary>
        /// True when the schema differs or the stored product version text differs from the running
        /// modeler's version text. A StorageException while reading the metadata is treated as "no
        /// conversion needed".
        /// </summary>
        public bool IsConversionNeeded(string filePath)
        {       
            try
            {
                Metadata metadata = null;
                Database.Do(filePath, false, db => metadata = db.RetrieveMetadata());
                return !metadata.IsSchemaIdentical || metadata.ProductVersion != ModelerVersion.GetVersionText();
            }
            catch (StorageException)
            {
                return false;
            }
        }
        
        /// <summary>
        /// Loading with false as the third argument precedes conversion. The file is saved only
        /// when ConvertProject reports true. A load error is rethrown with the file path, and any
        /// other load status leaves the file untouched.
        /// </summary>
        private void SilentlyConvert(IProgressInfo info, string filePath)
        {
            LoadResult lr = projectFileLoader.Load(info, filePath, false);
            
            if (lr.Status == LoadResultStatus.Ok)
            {
                if (lr.Project.ConvertProject(filePath, ConversionMode.ModelOnly))
                {
                    this.projectSaver.SaveProject(lr.Project, filePath, info);
                }
            }
            else if (lr.Status == LoadResultStatus.Error)
            {
                throw new InvalidOperationException("Failed to convert the file '" + filePath + "'.", lr.Exception);       
            }
        }
    }
}
