namespace Zenranix.Modeler.Packages
{
    using System.Collections.Generic;
    using System.Linq;
    using Ionic.Zip;
    using Zenranix.Modeler.Common;
    using Zenranix.Modeler.Core;
    using Zenranix.Modeler.Operations;
    using Zenranix.Modeler.Packages.Exceptions;
    using Zenranix.Modeler.Projects;
    using Zenranix.Modeler.Utility;

    /// <summary>
    /// Extracts a Modeler document package by making a copy of the document. The copy is placed in a folder so it can be added directly to a project.
    /// </summary>
    [Service]
    internal class DocumentPackageImporter : IDocumentPackageImporter
    {
        // Other services
        private readonly IModelerPackageImporter modelerPackageImporter;
        private readonly ICopier copier;
        private readonly IEnumerable<IPackageFilesImporter> packageFilesImporters;
        private readonly IEnumerable<IPostCopyDocumentHandler> postCopyHandlers;

        public DocumentPackageImporter(IModelerPackageImporter modelerPackageImporter, ICopier copier,
            IEnumerable<IPackageFilesImporter> packageFilesImporters,
            IEnumerable<IPostCopyDocumentHandler> postCopyHandlers)
        {
            this.modelerPackageImporter = modelerPackageImporter;
            this.copier = copier;
            this.packageFilesImporters = packageFilesImporters;
            this.postCopyHandlers = postCopyHandlers;
        }

        #region IDocumentPackageImporter members

        /// <summary>
        /// Extracts a document from a package file and adds it to the given target folder.
        /// </summary>
        /// <param name="zipFile">The .zip document package file.</param>
        /// <param name="target">The folder where the document should be placed.</param>
        /// <returns>The copied document.</returns>
        /// <exception cref="ImportDocumentException">if extracting the document from the package failed.</exception>
        public INamedDocument ImportDocument(ZipFile zipFile, IFolder target)
        {
            INamedDocument document;
            Identifier packageDocumentId;
            try
            {
                var package = modelerPackageImporter.ReadPackageXml(zipFile, PackageType.Document);
                var project = modelerPackageImporter.LoadProject(zipFile, package.ProjectFilePath);

                // Always create a copied document and let the target folder (dis)approve the copy
                (document, packageDocumentId) = ExtractDocument(package.ModuleName, project, target);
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

            // Post-copy handlers run before the document is added to the target, and they get the
            // package document's identifier so they can relate the copy to its source.
            foreach (var postProcessingOperation in postCopyHandlers)
            {
                postProcessingOperation.HandleDuplicatedDocument(document, packageDocumentId);
            }

            // Only the three exception types above are wrapped in ImportDocumentException;
            // failures from the handlers, from AddDocument or from file importers propagate
            // unchanged.
            target.AddDocument(document);

            // File importers run after the document is in the target folder, so they can rely on
            // it being part of the project.
            foreach (var filesExtractor in packageFilesImporters)
                filesExtractor.ImportFiles(document, zipFile);

            return document;
        }

        #endregion

        // helper methods

        /// <exception cref="PackageFormatException">If the document could not be extracted from the package project file.</exception>
        private (INamedDocument newDocument, Identifier packageDocumentId) ExtractDocument(string packageModuleName, IProject packageProject,
            IFolder target)
        {
            // The module name must match exactly one custom module, App Store modules included;
            // zero or several matches both throw.
            var modules = packageProject.GetModules(
                    ModuleTypeFilter.Source,
                    AppStoreModuleFilter.Both)
                .Where(m => m.Name == packageModuleName)
                .ToList();
            if (modules.Count != 1)
            {
                throw new PackageFormatException($"Module '{packageModuleName}' not found in package.");
            }

            var objects = modules.First().GetDocuments().ToList();
            // A module with two documents is rejected just like an empty one.
            if (objects.Count != 1)
            {
                // A package can also have 0 objects. In this case, we are trying to extract a document, so
                // exactly 1 is expected.
                throw new PackageFormatException($"Module '{packageModuleName}' does not contain exactly one document.");
            }

            var packageDocument = objects.First();
            // The identifier is read from the package document before copying, because the copy
            // gets its own identity.
            var packageDocumentId = packageDocument.Identifier;

            var newDocument = copier.MakeCopy(packageDocument, target);
            return (newDocument, packageDocumentId);
        }

    }
}
