// The UI half of src/Packages/DocumentPackageImporter.cs, the only IDocumentPackageImporterUI, moved here: that file stays
// out of the build as a repeat of 103's DocumentPackageImporter (built instead).
using System;
using System.Collections.Generic;
using System.Linq;
using Ionic.Zip;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Packages.Exceptions;
using INamedDocument = Zenranix.Modeler.Common.INamedDocument;

namespace Zenranix.Modeler.Packages
{
    [Service]
    internal class DocumentPackageImporterUI : IDocumentPackageImporterUI
    {
        private readonly IDocumentPackageImporter documentPackageImporter;
        private readonly IPackageImporter packageImporter;

        public DocumentPackageImporterUI(IDocumentPackageImporter documentPackageImporter, IPackageImporter packageImporter)
        {
            this.documentPackageImporter = documentPackageImporter;
            this.packageImporter = packageImporter;
        }

        /// <summary>
        /// Lets the user pick a package file, imports it into the target folder while a progress
        /// indicator shows, then opens the imported document for editing; a failed import is
        /// reported in a dialog and opens nothing.
        /// </summary>
        public void SelectAndImportDocument(IFolder target)
        {
            // With the extension filled in twice, the filter reads "Zenranix Packages
            // (*.mpk)|*.mpk": the text the dialog shows, then the pattern it matches.
            var filter = string.Format("Zenranix Packages (*.{0})|*.{0}", "mpk");
            var packageFilePath = Dialogs.OpenFile("Import Document From File", filter);
            if (packageFilePath == null)
            {
                return;
            }

            // Set inside the progress action and read after it; it stays null when either caught
            // exception is reported.
            INamedDocument importedDocument = null;
            UIFramework.Progress.ProgressUtil.Do("Importing document...", () =>
            {
                try
                {
                    // The using block disposes the package file once the import ends, whether or
                    // not it throws.
                    using (var zipFile = this.packageImporter.ReadZipFile(packageFilePath))
                    {
                        importedDocument = this.documentPackageImporter.ImportDocument(zipFile, target);
                    }
                }
                catch (BadZipFileException e)
                {
                    // The inner exception's text goes into the dialog's details, or an empty
                    // string when there is none.
                    Dialogs.Info(string.Format("The file '{0}' is not a valid package format.", packageFilePath), e.InnerException?.ToString() ?? "");
                }
                catch (ImportDocumentException e)
                {
                    Dialogs.Info(string.Format("Importing the document failed. {0}", e.Message), e.InnerException?.ToString() ?? "");
                }
            });

            // Also covers an import that returned no document.
            if (importedDocument == null)
            {
                return;
            }

            DocumentUtil.Edit(importedDocument);
        }
    }
}
