/*
 * Exports a single document to a .mpk package file chosen in a save dialog; nothing happens if the
 * dialog returns null. A copy of the document is wrapped in a new project under a module with the
 * source module's name. Every registered files exporter adds its files to the manifest. The
 * packager then writes the package under a progress dialog.
 */
using System.Collections.Generic;
using Zenranix.Common.Util;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Progress;

namespace Zenranix.Modeler.Packages
{
    [Service]
    public class DocumentPackageExporter : IDocumentPackageExporter
    {
        /// <summary>
        /// Filter string for the save dialog, limiting the choice to .mpk files.
        /// </summary>
        private static readonly string packageFilter = "Zenranix Packages (*.mpk)|*.mpk";

        private readonly IEnumerable<IPackageFilesExporter> packageFilesExporters;
        private readonly IPackager packager;

        public DocumentPackageExporter(IEnumerable<IPackageFilesExporter> packageFilesExporters, IPackager packager)
        {
            this.packageFilesExporters = packageFilesExporters;
            this.packager = packager;
        }

        public void Export(INamedDocument sourceDocument)
        {
            string packageFileName = sourceDocument.Name + ".mpk";
            string packageFile = Dialogs.SaveFile("Export " + Description.Type(sourceDocument, false) + " To File", packageFilter, packageFileName);
            if (packageFile != null)
            {
                INamedDocument documentCopy = GetDocumentCopyWrappedInNewProject(sourceDocument);
                ExportPackage(documentCopy, packageFile, sourceDocument);
            }
        }

        private void ExportPackage(INamedDocument packageDocument, string packageFile, INamedDocument sourceDocument)
        {
            var module = sourceDocument.GetModule();
            string sourceProjectDir = module.Container.ProjectDir;
            // The copy's module has the same name as the source module. The exporters still
            // receive the source document, and the packager reads files from the source project
            // directory.
            var packageManifest = PackageManifest.ForDocument("project", packageDocument.GetModule().Name);
            foreach (IPackageFilesExporter exporter in packageFilesExporters)
            {
                exporter.ExportFiles(packageManifest, sourceDocument);
            }
            ProgressUtil.Do(true, false, (IProgressInfo info) =>
            {
                info.ReportMessage("Exporting document...");
                packager.Export(sourceProjectDir, packageDocument.GetProject(), packageFile, packageManifest, info: info);
            });
        }

        /// <summary>
        /// The copy is placed in a new, otherwise empty project, so the exported project holds only
        /// this document inside one module.
        /// </summary>
        private static INamedDocument GetDocumentCopyWrappedInNewProject(INamedDocument sourceDocument)
        {
            var dummyProject = new Project();
            var documentModule = new Module(dummyProject, sourceDocument.GetModule().Name);
            var documentCopy = Replicator.MakeCopy(sourceDocument, documentModule);
            documentModule.AddDocument(documentCopy, false, false, false);
            dummyProject.UnsafeAddModule(documentModule);
            return documentCopy;
        }
    }
}
