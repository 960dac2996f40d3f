/*
 * Lets the user pick a WSDL source, either a web URL or a local file, imports it through the
 * imported web service and keeps the last successfully imported URL and description. The
 * constructor splits the service's stored URL into file name or web URL and the source flag. The
 * UI controls read and write those fields through getter and setter bindings. Imports run from the
 * Import button, the file picker or BeforeCommit, and all of them go through the URL-taking
 * TryImportWsdl. That method updates the current state and raises CurrentWsdlUrlChanged only when
 * an import succeeds.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using Zenranix.Modeler.Integration.View.Properties;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Integration;
using System.Linq;
using Zenranix.Modeler.Integration.WebServices;

namespace Zenranix.Modeler.Integration.View
{
    public class SourceSelector
    {
        /// <summary>
        /// The URL of the last successful import, or the URL rebuilt from the service at
        /// construction; BeforeCommit compares the UI's URL with it to decide whether to re-import.
        /// </summary>
        private string currentWsdlUrl;
        private WsdlDescription currentDescription;
        private bool urlNotFileSource = false;
        private static System.Drawing.Image IMPORT_ICON = Zenranix.Modeler.Integration.View.Properties.Resources.world_go;
        private string fileName = "";
        private string webUrl = "";
        private readonly ImportedWebService webService;

        public SourceSelector(ImportedWebService webService)
        {
            this.webService = webService;

            if (webService.WsdlUrl.StartsWith("file:///"))
            {
                urlNotFileSource = false;
                fileName = Uri.UnescapeDataString(webService.WsdlUrl.Substring(8)).Replace('/', '\\');
            }
            else
            {
                webUrl = webService.WsdlUrl;
                urlNotFileSource = true;
            }
            // Rebuilds the URL from the split fields rather than copying WsdlUrl, so it matches
            // what GetWsdlURLFromUI returns for an unchanged selection.
            currentWsdlUrl = SilentGetWsdlURLFromUI();
            currentDescription = webService.WsdlDescription;
        }

        public string CurrentWsdlUrl
        {
            get { return currentWsdlUrl; }
        }

        public WsdlDescription CurrentDescription
        {
            get { return currentDescription; }
        }

        /// <summary>
        /// Unlike GetWsdlURLFromUI, this does not check that the file exists.
        /// </summary>
        private string SilentGetWsdlURLFromUI()
        {
            if (urlNotFileSource)
            {
                return webUrl;
            }
            return new Uri(fileName).AbsoluteUri;
        }

        /// <summary>
        /// Checks the UI's source first and shows its error message instead of importing when the
        /// check fails.
        /// </summary>
        private bool TryImportWsdl()
        {
            var result = GetWsdlURLFromUI();
            if (result.Failed)
            {
                Dialogs.Error(result.ErrorMessage);
                return false;
            }
            var wsdlURLFromUI = result.Value;
            return TryImportWsdl(wsdlURLFromUI);
        }

        public void CollectControls(IGroup grp)
        {
            var table = grp.AddTable(0);
            var colWSDLSource = table.AddColumn(10, false);
            colWSDLSource.AddRadioButtonsBool("WSDL source", "URL", "File", false).Get(() => urlNotFileSource).Set(v => urlNotFileSource = v);
            // file or web url selector
            if (urlNotFileSource)
            {
                colWSDLSource.AddTextBox("URL").Get(() => webUrl).Set(v => webUrl = v);
            }
            else
            {
                AddFileSelector(colWSDLSource);
            }
            // import button
            table.AddColumn(6, true);
            var colBtn = table.AddColumn(75, true);
            colBtn.AddButton("Import", () => { TryImportWsdl(); }, 46, IMPORT_ICON);
        }

        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        public string WebUrl
        {
            get { return webUrl; }
            set { webUrl = value; }
        }

        public bool UrlNotFileSource
        {
            get { return urlNotFileSource; }
            set { urlNotFileSource = value; }
        }

        public void AddFileSelector(IGroup grp)
        {
            grp.AddSelector<string>("File", OnSelectObject).Get(() => fileName).Set(v => fileName = v);
        }

        /// <summary>
        /// Returns an empty option when the dialog is cancelled or the chosen file fails to import,
        /// so a file name is only handed back after a successful import.
        /// </summary>
        private Option<string> OnSelectObject(string file)
        {
            var result = Dialogs.OpenFile("Import WSDL File", "WSDL Files (*.wsdl)|*.wsdl|XML Files (*.xml)|*.xml|All Files (*.*)|*.*", file);
            if (result == null)
            {
                return default(Option<string>);
            }
            var success = TryImportWsdl(new Uri(result).AbsoluteUri);
            if (!success)
            {
                return default(Option<string>);
            }
            return new Option<string>(result);
        }

        /// <summary>
        /// Gives true only when both the exception and its inner exception are WebExceptions and
        /// the inner one carries an HTTP 401 response. A null exception gives false.
        /// </summary>
        private bool IsUnauthorizedException(Exception e)
        {
            var webException = e as WebException;
            if (webException == null)
            {
                return false;
            }
            webException = e.InnerException as WebException;
            if (webException == null)
            {
                return false;
            }
            var httpWebResponse = webException.Response as HttpWebResponse;
            return httpWebResponse != null && httpWebResponse.StatusCode == HttpStatusCode.Unauthorized;
        }

        private bool TryImportWsdl(string url)
        {
            // Collects notes about unsupported WSDL or XSD constructs that ImportWsdl reports
            // during the import.
            List<string> messages = new List<string>();
            Result<WsdlDescription> newDescription = default(Result<WsdlDescription>);
            ProgressUtil.Do(string.Format("Reading from {0}...", url), () => newDescription = webService.ImportWsdl(url,
                                                                                                                    currentDescription,
                                                                                                                    messages));
            LoginEditor loginEditor = new LoginEditor();
            // Repeats the import with credentials from the login dialog for as long as the server
            // answers 401. Cancelling the dialog ends the import with false and leaves the current
            // state unchanged.
            while (IsUnauthorizedException(newDescription.Exception))
            {
                if (!loginEditor.ShowDialog())
                {
                    return false;
                }
                // A fresh list for each attempt, so notes from an earlier rejected attempt are not
                // logged.
                messages = new List<string>();
                NetworkCredential credential = new NetworkCredential(loginEditor.Username, loginEditor.Password);
                ProgressUtil.Do(string.Format("Reading from {0} with authentication...", url), () =>
                                       newDescription = webService.ImportWsdl(url, currentDescription, messages, credential));
                // After the first retry, the next login dialog also shows its error label, because
                // the previous credentials were rejected.
                loginEditor.ShowErrorLabel = true;
            }
            if (newDescription.Failed)
            {
                ResultUtil.ShowErrorDialog(newDescription);
                return false;
            }
            // Unsupported constructs do not fail the import; they are only logged.
            if (messages.Count > 0)
            {
                Log.Info("Some WSDL operations or XSD elements are not supported. See the details for more information about the unsupported constructs.",
                         String.Join(Environment.NewLine, messages));
            }
            currentWsdlUrl = url;
            currentDescription = newDescription.Value;
            this.CurrentWsdlUrlChanged();
            return true;
        }

        /// <summary>
        /// Starts with an empty handler so it can be raised without a null check.
        /// </summary>
        public event Action CurrentWsdlUrlChanged = () => { };


        /// <summary>
        /// Web URLs are passed through unchecked. File paths must be non-empty and must exist, and
        /// are then turned into an absolute file URI.
        /// </summary>
        public Result<string> GetWsdlURLFromUI()
        {
            if (urlNotFileSource)
            {
                return Result.Success(webUrl);
            }
            if (string.IsNullOrEmpty(fileName))
            {
                return Result.Failure<string>("Please select a file.");
            }
            if (!System.IO.File.Exists(fileName))
            {
                return Result.Failure<string>("The selected file '" + fileName + "' does not exist.");
            }
            return Result.Success(new Uri(fileName).AbsoluteUri);
        }

        public bool BeforeCommit()
        {
            var result = GetWsdlURLFromUI();
            // Fails when the UI source is invalid. When it is valid and differs from
            // CurrentWsdlUrl, it re-imports and fails if that import fails. An unchanged URL
            // passes without importing.
            return !(result.Failed || (result.Successful && result.Value != CurrentWsdlUrl && !TryImportWsdl()));
        }
    }
}
