/*
 * Builds a package file. The project is saved to a temporary file, optional hooks may work on that
 * file, and an archive is filled with the project file, a generated package.xml and every file the
 * manifest lists, then saved to the target path. The plain export uses the SQLite saver in compact
 * format and honours unit exclusions and hooks; the protected export uses the BSON saver with no
 * exclusions and no hooks. An analytics scope records size and success, and the temporary project
 * file is removed whether or not the export succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Packages.Analytics;
using Zenranix.Modeler.Packages.Xml;
using Zenranix.Modeler.ProtectedModules;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class Packager : IPackager
    {
        private readonly IProjectSaver sqliteProjectSaver;
        private readonly IBsonProjectSaver bsonProjectSaver;
        private readonly IFileSystem fileSystem;
        private readonly IFileArchiveFactory fileArchiveFactory;
        private readonly IPackagesAnalyticsScopeFactory analyticsScopeFactory;

        public Packager(
            IProjectSaver sqliteProjectSaver,
            IBsonProjectSaver bsonProjectSaver,
            IFileSystem fileSystem,
            IFileArchiveFactory fileArchiveFactory,
            IPackagesAnalyticsScopeFactory analyticsScopeFactory)
        {
            this.sqliteProjectSaver = sqliteProjectSaver;
            this.bsonProjectSaver = bsonProjectSaver;
            this.fileSystem = fileSystem;
            this.fileArchiveFactory = fileArchiveFactory;
            this.analyticsScopeFactory = analyticsScopeFactory;
        }

        public void Export(string sourceProjectDir, IProject project, string packageFilePath, PackageManifest packageManifest, ISet<Guid> unitsToExclude, IEnumerable<IExportPackageHook> exportPackageHooks, IProgressInfo info = null)
        {
            // Null exclusions or hooks are replaced by empty ones, so ExportInternal never has to
            // check for null.
            ExportInternal(sourceProjectDir, project, packageFilePath, packageManifest, false, unitsToExclude ?? new HashSet<Guid>(), exportPackageHooks ?? Array.Empty<IExportPackageHook>(), info);
        }

        public void ExportProtected(string sourceProjectDir, IProject project, string packageFilePath, PackageManifest packageManifest, IProgressInfo info)
        {
            ExportInternal(sourceProjectDir, project, packageFilePath, packageManifest, true, new HashSet<Guid>(), Array.Empty<IExportPackageHook>(), info);
        }

        private void ExportInternal(string sourceProjectDir, IProject packageProject, string packageFilePath, PackageManifest packageManifest, bool protect, ISet<Guid> unitsToExclude, IEnumerable<IExportPackageHook> exportPackageHooks, IProgressInfo info)
        {
            // Created before the try so the finally block can always delete it.
            var projectTempFilePath = PathUtil.GetTempFileName();
            var scope = analyticsScopeFactory.OpenExportSolutionOperationScope(packageFilePath, packageProject, packageManifest);

            try
            {
                info?.ReportMessage("Preparing project file...");
                var saveResult =
                    protect ?
                    this.bsonProjectSaver.SaveProject(packageProject, projectTempFilePath) :
                    this.sqliteProjectSaver.SaveProject(packageProject, projectTempFilePath, DatabaseFormat.Compact, unitsToExclude, info);

                // A failed save stops the export: the saver's own exception is rethrown if there
                // is one, otherwise its message is wrapped in a new exception.
                if (!saveResult.Successful)
                    throw saveResult.Exception ?? new InvalidOperationException(saveResult.ErrorMessage.OriginalValue);

                // Hooks run after the project file is written and before it is archived, so
                // changes they make to that file end up in the package.
                foreach (var exportPackageHook in exportPackageHooks)
                {
                    exportPackageHook.Execute(projectTempFilePath, info);
                }

                info?.ReportMessage("Collecting other files to package...");
                using (var archive = this.fileArchiveFactory.CreateArchive())
                {
                    // The saved temporary file is stored under the manifest's project file name,
                    // which always ends in "mpr".
                    archive.AddFile(packageManifest.ProjectFileName, projectTempFilePath);

                    var packageXmlString = PackageXmlToString(packageManifest.CreatePackageXml());
                    archive.AddContent("package.xml", packageXmlString);

                    foreach (var packageFile in packageManifest.PackageFiles)
                    {
                        AddFileToArchive(sourceProjectDir, packageFile, archive);
                    }

                    if (info != null)
                    {
                        info.ReportMessage("Saving package...");
                        // Progress from saving the archive goes straight to the caller's progress
                        // info.
                        archive.SaveProgress += info.ReportProgress;
                    }

                    archive.Save(packageFilePath);

                    // Size and success are only reported after a save that did not throw; a
                    // failure anywhere earlier leaves the scope without AcceptSuccess.
                    var packageSize = this.fileSystem.GetFileLength(packageFilePath);
                    scope.ReportPackageSize(packageSize);
                    scope.AcceptSuccess();
                }
            }
            finally
            {
                if (this.fileSystem.FileExists(projectTempFilePath))
                    this.fileSystem.DeleteFile(projectTempFilePath);
            }
        }

        /// <summary>
        /// Files on disk are resolved against the project folder and quietly left out when missing.
        /// In-memory contents are written as they are, and any other file kind throws.
        /// </summary>
        private void AddFileToArchive(string sourceProjectDir, PackageFileBase packageFile, IFileArchive archive)
        {
            switch (packageFile)
            {
                case PackageFileFromDisk fPackageFile:
                    var relativeSourceFilePath = fPackageFile.RelativeSourceFilePath;
                    // Path.Combine returns the second path unchanged when that path is rooted, so
                    // absolute paths in the manifest also work.
                    var sourceFilePath = Path.Combine(sourceProjectDir, relativeSourceFilePath);
                    if (this.fileSystem.FileExists(sourceFilePath))
                        archive.AddFile(fPackageFile.ArchiveFilePath, sourceFilePath);
                    break;
                case PackageFileFromContents fContentFile:
                    archive.AddContent(fContentFile.ArchiveFilePath, fContentFile.FileContents);
                    break;
                default:
                    throw new Exception("Unknown package file format supplied: " + packageFile.GetType().Name);
            }
        }

        /// <summary>
        /// Serializes the package model with XmlSerializer into a string, through a writer that is
        /// given UTF-8 as its encoding.
        /// </summary>
        private static string PackageXmlToString(PackageXml packageXml)
        {
            var stringBuilder = new StringBuilder();
            var stringWriterWithEncoding = new StringWriterWithEncoding(stringBuilder, Encoding.UTF8);
            var serializer = new XmlSerializer(typeof(PackageXml));
            serializer.Serialize(stringWriterWithEncoding, packageXml);

            return stringWriterWithEncoding.ToString();
        }
    }
}
