/*
 * Runs a model share import in the UI. The one-argument Import pre-fills the address dialog from
 * the clipboard when that holds a valid share URL, then calls the two-argument Import. That
 * overload calls the importer under a progress indicator and passes the result to
 * DocumentUtil.Edit. An ImportException is shown as an info dialog, and nothing is opened.
 */
using System;
using System.Windows.Forms;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Import
{
    [Service]
    internal class SharedDocumentImportUI : ISharedDocumentImportUI
    {
        private readonly SharedDocumentImporter importer;
        private readonly ModelShareUrlRecognizer modelShareUrlRecognizer;

        public SharedDocumentImportUI([NotNull] SharedDocumentImporter importer, [NotNull] ModelShareUrlRecognizer modelShareUrlRecognizer)
        {
            if (importer == null)
                throw new ArgumentNullException("importer");
            if (modelShareUrlRecognizer == null)
                throw new ArgumentNullException("modelShareUrlRecognizer");
            this.importer = importer;
            this.modelShareUrlRecognizer = modelShareUrlRecognizer;
        }

        public void Import(IFolder target)
        {
            var form = new ImportSharedDocumentForm(modelShareUrlRecognizer);
            // The clipboard text is trimmed before validation, so surrounding whitespace does not
            // stop the pre-fill.
            string urlFromClipboard = Clipboard.GetText().Trim();

            if (modelShareUrlRecognizer.IsValidUrl(urlFromClipboard))
            {
                form.Url = urlFromClipboard;
            }

            // A cancelled dialog returns here; otherwise form.Url holds the address as last
            // edited.
            if (!DialogUtils.ShowDialog(form))
                return;
            Import(target, form.Url);
        }

        public void Import(IFolder target, string url)
        {
            // Captured by the progress lambda; it stays null when the importer throws
            // ImportException, which skips opening the document. Other exception types are not
            // caught here.
            INamedDocument importedDocument = null;

            ProgressUtil.Do("Importing model share...", () =>
            {
                try
                {
                    importedDocument = importer.Import(url, target);
                }
                catch (ImportException ex)
                {
                    Dialogs.Info(ex.Message);
                }
            });

            if (importedDocument != null)
                DocumentUtil.Edit(importedDocument);
        }
    }
}
