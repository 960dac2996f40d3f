/*
 * Writes a package file. It saves the project to a temporary file, then builds an archive holding
 * that saved project, the package.xml produced from the manifest, and the manifest's files copied
 * from the source directory. The temporary project file is deleted whether or not the export
 * succeeds.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Zenranix.Common;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.Core;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class Packager : IPackager
    {
        private readonly IProjectSaver sqliteProjectSaver;
        private readonly IBsonProjectSaver bsonProjectSaver;
        private readonly IFileSystem fileSystem;
        private readonly IFileArchiveFactory fileArchiveFactory;

        public Packager(IProjectSaver sqliteProjectSaver, IBsonProjectSaver bsonProjectSaver, IFileSystem fileSystem, IFileArchiveFactory fileArchiveFactory)
        {
            this.sqliteProjectSaver = sqliteProjectSaver;
            this.bsonProjectSaver = bsonProjectSaver;
            this.fileSystem = fileSystem;
            this.fileArchiveFactory = fileArchiveFactory;
        }

        public void Export(string sourceProjectDir, IProject packageProject, string packageFilePath, PackageManifest packageManifest, bool protect = false, IProgressInfo info = null)
        {
            string tempProjectFilePath = PathUtil.GetTempFileName();
            try
            {
                // Protected packages are saved with the BSON saver and others with the SQLite
                // saver, both into the same temporary path.
                Result result = protect
                    ? bsonProjectSaver.SaveProject(packageProject, tempProjectFilePath, info)
                    : sqliteProjectSaver.SaveProject(packageProject, tempProjectFilePath, info);

                if (!result.Successful)
                {
                    // The saver's own exception is rethrown when present; otherwise its error
                    // message becomes an InvalidOperationException.
                    throw result.Exception ?? new InvalidOperationException(result.ErrorMessage);
                }

                using (IFileArchive fileArchive = fileArchiveFactory.CreateArchive())
                {
                    // The saved project goes in under the manifest's project file name, such as
                    // "project.mpr" for module packages.
                    fileArchive.AddFile(packageManifest.ProjectFileName, tempProjectFilePath);

                    string packageXmlAsText = PackageXmlToString(packageManifest.CreatePackageXml());
                    fileArchive.AddContent(Package.PACKAGE_XML_FILE_NAME, packageXmlAsText);

                    foreach (PackageFile packageFile in packageManifest.PackageFiles)
                    {
                        // When the relative path is absolute, like the temporary data snapshot
                        // ProjectPackageExporter adds, Path.Combine returns it unchanged. Files
                        // that do not exist are skipped silently.
                        string sourceFilePath = Path.Combine(sourceProjectDir, packageFile.RelativeSourceFilePath);
                        if (fileSystem.FileExists(sourceFilePath))
                        {
                            fileArchive.AddFile(packageFile.ArchiveFilePath, sourceFilePath);
                        }
                    }
                    // Saving happens inside the using block, before the archive is disposed.
                    fileArchive.Save(packageFilePath);
                }
            }
            finally
            {
                if (fileSystem.FileExists(tempProjectFilePath))
                {
                    fileSystem.DeleteFile(tempProjectFilePath);
                }
            }
        }

        private static string PackageXmlToString(Xml.PackageXml packageXml)
        {
            // A UTF-8 writer makes the XML declaration written by XmlSerializer name UTF-8 instead
            // of the UTF-16 a plain StringWriter reports.
            StringWriter stringWriter = new StringWriterWithEncoding(new StringBuilder(), Encoding.UTF8);
            XmlSerializer xmlSerializer = new XmlSerializer(typeof(Xml.PackageXml));
            xmlSerializer.Serialize(stringWriter, packageXml);
            return stringWriter.ToString();
        }
    }
}
