/*
 * Runs the interactive flow for sharing one document. The user must sign in first, and then
 * confirm an export form pre-filled with the document's type description, de-camel-cased name and
 * documentation. A progress operation then packages the document in memory and uploads it with the
 * chosen title and description. The returned URL is recorded and then shown in a success dialog. A
 * ShareDocumentException raised during the upload is shown as an info message, and any other
 * failure is rethrown.
 */
using System;
using System.IO;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Theming;
using Zenranix.Modeler.UIFramework.Widgets;
using Zenranix.Modeler.Utility.Progress;
using Zenranix.Modeler.UserManagement;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Common;

namespace Zenranix.Modeler.Sharing.Export
{
    [Service]
    internal class SharedDocumentExportUI : ISharedDocumentExportUI
    {
        private readonly IPackageCreator packageCreator;
        private readonly IModelShareUploader modelShareUploader;
        private readonly ISignInManager signInManager;
        private readonly IModelShareUrlManager modelShareUrlManager;
        private readonly IUrlOpener urlOpener;

        public SharedDocumentExportUI(
            [NotNull] IPackageCreator packageCreator, 
            [NotNull] IModelShareUploader modelShareUploader, 
            [NotNull] ISignInManager signInManager,
            [NotNull] IModelShareUrlManager modelShareUrlManager,
            [NotNull] IUrlOpener urlOpener)
        {
            this.packageCreator = packageCreator ?? throw new ArgumentNullException("packageCreator");
            this.modelShareUploader = modelShareUploader ?? throw new ArgumentNullException("modelShareUploader");
            this.signInManager = signInManager ?? throw new ArgumentNullException("signInManager");
            this.modelShareUrlManager = modelShareUrlManager ?? throw new ArgumentNullException("modelShareUrlManager");
            this.urlOpener = urlOpener ?? throw new ArgumentNullException("urlOpener");
        }

        /// <summary>
        /// Returns without doing anything further if sign-in fails or the export form is cancelled.
        /// </summary>
        public void Share(INamedDocument document)
        {
            if (document == null)
                throw new ArgumentNullException("document");

            // The user signs in before seeing the form, so nothing is packaged or uploaded unless
            // sign-in succeeds.
            if (!signInManager.SignIn())
                return;

            SharedDocumentExportForm form = new SharedDocumentExportForm(Description.Type(document, true), StringUtil.DeCamelCase(document.Name, false), document.Documentation);
            if (!DialogUtils.ShowDialog(form))
                return;

            try
            {
                // The catch below expects failures inside this progress call to arrive as a
                // ProgressException that wraps the original exception. The URL that DoShare
                // returns is passed straight back out of the call.
                string url = ProgressUtil.Do("Sharing document...", () => DoShare(form.ShareTitle, form.ShareDescription, document));
                // The URL is recorded before the success dialog opens, so it is kept however the
                // user closes that dialog.
                modelShareUrlManager.AddUrl(url);

                DialogUtils.ShowDialog(new ShareDocumentSuccessForm(urlOpener, url));
            }
            catch (ProgressException ex)
            {
                // Only a ShareDocumentException has its message shown. `throw;` rethrows anything
                // else with its stack trace intact.
                if (ex.InnerException is ShareDocumentException)
                    Dialogs.Info(ex.InnerException.Message);
                else
                    throw;
            }
        }

        /// <summary>
        /// Builds the whole package in memory and uploads it as one byte array.
        /// MemoryStream.ToArray returns every byte written, whatever the stream's position is after
        /// CreatePackage.
        /// </summary>
        private string DoShare(string title, string description, INamedDocument document)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                packageCreator.CreatePackage(document, stream);

                return modelShareUploader.UploadPackage(title, description, stream.ToArray());
            }
        }
    }
}
