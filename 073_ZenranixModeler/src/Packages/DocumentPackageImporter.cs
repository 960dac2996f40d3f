/*
 * Imports a single document from a package zip into a target folder. It reads the package XML as a
 * document package, loads the packaged project, takes the one document of the named module and
 * copies it into the target. Three failure types from that stage are rewrapped as
 * ImportDocumentException. The copy is then renamed, added to the folder, and handed with the zip
 * to every registered package files importer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using INamedDocument = Zenranix.Modeler.Common.INamedDocument;

namespace Zenranix.Modeler.Packages
{
    [Service]
    internal class DocumentPackageImporter : IDocumentPackageImporter
    {
        private readonly IModelerPackageImporter modelerPackageImporter;
        private readonly ISafeDocumentRenamer safeDocumentRenamer;
        private readonly ICopier copier;
        private readonly IEnumerable<IPackageFilesImporter> packageFilesImporters;

        public DocumentPackageImporter(
            IModelerPackageImporter modelerPackageImporter,
            ISafeDocumentRenamer safeDocumentRenamer,
            ICopier copier,
            IEnumerable<IPackageFilesImporter> packageFilesImporters)
        {
            this.modelerPackageImporter = modelerPackageImporter;
            this.safeDocumentRenamer = safeDocumentRenamer;
            this.copier = copier;
            this.packageFilesImporters = packageFilesImporters;
        }

        /// <summary>
        /// Only PackageException, LoadProjectException and PackageFormatException are wrapped; any
        /// other exception from the try block propagates unchanged. Renaming, adding and file
        /// importing run outside the try, so their failures are not wrapped either.
        /// </summary>
        public INamedDocument ImportDocument(ZipFile zipFile, IFolder target)
        {
            INamedDocument newDocument;
            Common.Identifier documentId;
            try
            {
                var modelerPackage = this.modelerPackageImporter.ReadPackageXml(zipFile, PackageType.Document);
                var packageProject = this.modelerPackageImporter.LoadProject(zipFile, modelerPackage.ProjectFilePath);

                (newDocument, documentId) = this.ExtractDocument(modelerPackage.ModuleName, packageProject, target);
            }
            catch (PackageException e)
            {
                throw new ImportDocumentException("Reading the package XML failed.", e);
            }
            catch (LoadProjectException e)
            {
                throw new ImportDocumentException("Loading the project from the package failed.", e);
            }
            catch (PackageFormatException e)
            {
                throw new ImportDocumentException("Extracting the document from the package failed.", e);
            }

            // The identifier passed here was read from the document inside the package project
            // before it was copied, not from the copy.
            this.safeDocumentRenamer.Rename(newDocument, documentId, newDocument.Name);
            target.AddDocument(newDocument, true, true, false);
            
            // Runs only after the document has been added to the target folder, and each importer
            // receives the same zip.
            foreach (var packageFilesImporter in this.packageFilesImporters) {
                packageFilesImporter.ImportFiles(newDocument, zipFile);
            }

            return newDocument;
        }

        private (INamedDocument, Common.Identifier) ExtractDocument(string packageModuleName, IProject packageProject, IFolder target)
        {
            // Module names are matched exactly. Zero matches and several matches both count as a
            // bad package.
            var modules = packageProject.GetModules().Where(m => m.Name == packageModuleName).ToList();
            if (modules.Count != 1)
            {
                throw new PackageFormatException("Module '" + packageModuleName + "' not found in package.");
            }

            var documents = modules.First().GetDocuments().ToList();
            // A module with no documents, or with two or more, is rejected, because the import
            // handles exactly one document.
            if (documents.Count != 1)
            {
                throw new PackageFormatException("Module '" + packageModuleName + "' does not contain exactly one document.");
            }

            var document = documents.First();
            // The identifier is captured before copying so the caller can pass the packaged
            // document's identity to the renamer.
            var documentId = document.Identifier;

            var copiedDocument = this.copier.MakeCopy(document, target);

            return (copiedDocument, documentId);
        }
    }
}
