/*
 * Builds a shareable zip package for one document. It copies the document, gathers enrichment data
 * from the copy, wraps the copy in a new project and saves that project to a temporary file. It
 * then zips the project with a package.xml and an enrichmentData.json. Enrichment runs on the
 * object returned by GetDocumentCopyInCurrentProject, so the postprocessing side effect lands
 * there and not on the document passed in. The temporary file is deleted whether packaging
 * succeeds or throws.
 */
using System;
using System.IO;
using System.Text;
using Ionic.Zip;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Packages;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Common;
using Zenranix.Modeler.Common;

namespace Zenranix.Modeler.Sharing.Export
{
    [Service]
    internal class PackageCreator : IPackageCreator
    {
        private readonly IDocumentPackageExporter documentExporter;
        private readonly IProjectSaver projectSaver;
        private readonly ISharedDocumentEnricher sharedDocumentEnricher;

        public PackageCreator([NotNull] IDocumentPackageExporter documentExporter, [NotNull] IProjectSaver projectSaver, [NotNull] ISharedDocumentEnricher sharedDocumentEnricher)
        {
            this.documentExporter = documentExporter ?? throw new ArgumentNullException("documentExporter");
            this.projectSaver = projectSaver ?? throw new ArgumentNullException("projectSaver");
            this.sharedDocumentEnricher = sharedDocumentEnricher ?? throw new ArgumentNullException("sharedDocumentEnricher");
        }

        /// <param name="document">The document that should be packaged. May not be null.</param>
        /// <param name="packageStream">The <paramref name="packageStream"/> to write the package contents to. Must support reading, writing, and seeking.</param>
        public void CreatePackage(INamedDocument document, Stream packageStream)
        {
            if (document == null)
                throw new ArgumentNullException("document");

            // The temp path is taken before the try so the finally always has a path to delete;
            // the project is written there only so it can be added to the zip.
            string tempFile = PathUtil.GetTempFileName();
            try
            {
                var documentInNewProject = documentExporter.GetDocumentCopyInCurrentProject(document);

                // The module name is read from the document passed in, not from the copy, and goes
                // into package.xml.
                var moduleName = ((IFolder)document.GetModule()).Name;
                var packageXmlContents = CreateXmlFileContents(moduleName);

                var sharedDocumentEnrichmentData = sharedDocumentEnricher.GetEnrichmentData(documentInNewProject);

                var newProject = documentExporter.GetDocumentWrappedInNewProject(documentInNewProject);
                projectSaver.SaveProject(newProject, tempFile);

                var zipFile = ZipUtil.CreateZipFile();
                FillZipFile(zipFile, tempFile, packageXmlContents, sharedDocumentEnrichmentData);
                // Saving happens inside the try, before the finally deletes the temp file that the
                // AddFile entry points at.
                zipFile.Save(packageStream);
            }
            finally
            {
                File.Delete(tempFile);
            }
        }

        private static void FillZipFile(ZipFile zipFile, string projectFilePath, string xmlFileContents, string enrichmentData)
        {
            // The saved project is stored as project.mpr, the same name CreateXmlFileContents puts
            // into package.xml.
            zipFile.AddFile(projectFilePath).FileName = "project.mpr";
            zipFile.AddEntry("package.xml", xmlFileContents);
            // The enrichment JSON is encoded as UTF-8, while package.xml uses the zip library's
            // default encoding.
            zipFile.AddEntry("enrichmentData.json", enrichmentData, Encoding.UTF8);
        }

        private static string CreateXmlFileContents(string moduleName)
        {
            var packageXml = Packager.CreateDocumentPackageXml(moduleName, "project.mpr");
            return Packager.PackageXmlToString(packageXml);
        }
    }
}
