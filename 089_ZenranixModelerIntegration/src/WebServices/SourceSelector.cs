/*
 * Holds the WSDL source that a user picks for an imported web service, either a web URL or a local
 * file, shows that choice as form controls, and imports the WSDL on request. The constructor
 * splits the service's existing WsdlUrl into a file path or a URL. The Import button, the file
 * selector and BeforeCommit all lead to TryImportWsdl(url). On success it updates the current URL
 * and description and raises CurrentWsdlUrlChanged. BeforeCommit re-imports only when the URL
 * built from the form differs from the last one imported successfully.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Zenranix.Modeler.Integration.Extensibility;
using Zenranix.Modeler.MF;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Forms;
using Zenranix.Modeler.Utility.UIFramework.Templates;
using Zenranix.Modeler.WindowsShell.Controls;

namespace Zenranix.Modeler.Integration.WebServices
{
    internal class SourceSelector
    {
        private string currentWsdlUrl;
        private WsdlDescription currentDescription;
        private bool urlNotFileSource;
        private string fileName = "";
        private string webUrl = "";
        /// <summary>
        /// Starts as an empty delegate, so it can be invoked without a null check when no handler
        /// is attached.
        /// </summary>
        private Action currentWsdlUrlChanged = () => { };
        private readonly ImportedWebService webService;

        public SourceSelector(ImportedWebService webService)
        {
            this.webService = webService;

            // prepare for import
            const string WEBSERVICEURI_FILEPREFIX = "file:///";
            if (webService.WsdlUrl.StartsWith(WEBSERVICEURI_FILEPREFIX))
            {
                urlNotFileSource = false;
                fileName = Uri.UnescapeDataString(webService.WsdlUrl.Substring(WEBSERVICEURI_FILEPREFIX.Length)).Replace('/', '\\');
            }
            else
            {
                webUrl = webService.WsdlUrl;
                urlNotFileSource = true;
            }
            // Unlike GetWsdlURLFromUI, this does no validation. It rebuilds the URL from the
            // parsed fields, so a file source goes back through Uri.AbsoluteUri.
            currentWsdlUrl = SilentGetWsdlURLFromUI();
            currentDescription = webService.Description;
        }

        public string CurrentWsdlUrl
        {
            get { return currentWsdlUrl; }
        }

        public WsdlDescription CurrentDescription
        {
            get { return currentDescription; }
        }

        private string SilentGetWsdlURLFromUI()
        {
            if (urlNotFileSource)
                return webUrl;
            else
                return new Uri(fileName).AbsoluteUri;
        }

        private bool TryImportWsdl()
        {
            Result<string> result = GetWsdlURLFromUI();
            // A missing or nonexistent file is reported here, and no import is attempted.
            if (result.Failed)
            {
                Dialogs.Error(result.ErrorMessage);
                return false;
            }
            string url = result.Value;
            return TryImportWsdl(url);
        }

        public void CollectControls(IGroup grp)
        {
            TableSpec table = grp.AddTable(0);
            ColumnSpec col1 = table.AddColumn(10, false);

            col1.AddRadioButtonsBool("WSDL source", "URL", "File", false, SpecSide.Left).Get(() => urlNotFileSource).Set(v => urlNotFileSource = v);
            // Only one input is added, the URL text box or the file selector, chosen by the mode
            // at the moment the controls are collected.
            if (urlNotFileSource)
            {
                col1.AddTextBox("URL").Get(() => webUrl).Set(v => webUrl = v);
            }
            else
                AddFileSelector(col1);

            table.AddColumn(6, true); // spacing
            ColumnSpec col2 = table.AddColumn(75, true);
            col2.AddButton("Import", () => TryImportWsdl(), 46, IMPORT_ICON);
        }

        private static readonly Image IMPORT_ICON = Resources.world_go;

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
            grp.AddSelector("File", OnSelectObject).Get(() => fileName).Set(v => fileName = v);
        }

        /// <summary>
        /// The chosen file is imported at once. None is returned instead of the file name when the
        /// dialog is cancelled or the import fails.
        /// </summary>
        private Option<String> OnSelectObject(string file)
        {
            string selectedFileName = Dialogs.OpenFile("Import WSDL File",
                                                       "WSDL Files (*.wsdl)|*.wsdl|"
                                                       + "XML Files (*.xml)|*.xml|"
                                                       + "All Files (*.*)|*.*",
                                                       file);
            if (selectedFileName == null)
                return Option<string>.None;

            bool success = TryImportWsdl(new Uri(selectedFileName).AbsoluteUri);
            if (!success)
                return Option<string>.None;
            return new Option<string>(selectedFileName);
        }

        private bool TryImportWsdl(string url)
        {
            var messages = new List<string>();
            // Assigned inside the callback that ProgressDo runs and read after it returns.
            Result<WsdlDescription> newDescription = default(Result<WsdlDescription>);
            // The current description is passed in, along with a list that the import fills with
            // notes about unsupported constructs.
            Dialogs.ProgressDo(string.Format("Reading from {0}...", url), () => newDescription = webService.ImportWsdl(url, currentDescription, messages));
            if (newDescription.Failed)
            {
                ResultUtil.ShowErrorDialog(newDescription);
                return false;
            }
            // The notes are only shown for information; the import still counts as a success.
            if (messages.Count > 0)
            {
                Dialogs.Info("Some WSDL operations or XSD elements are not supported. See the details for more information about the unsupported constructs.", string.Join(Environment.NewLine, messages));
            }
            // State changes only after a successful import, so a failed attempt leaves the
            // previous URL and description in place.
            currentWsdlUrl = url;
            currentDescription = newDescription.Value;
            currentWsdlUrlChanged();
            return true;
        }

        public event Action CurrentWsdlUrlChanged
        {
            add { currentWsdlUrlChanged += value; }
            remove { currentWsdlUrlChanged -= value; }
        }

        public Result<string> GetWsdlURLFromUI()
        {
            if (!UrlNotFileSource)
            {
                // An empty path is checked before the file's existence, so each case gets its own
                // message.
                if (String.IsNullOrEmpty(FileName))
                    return Result.Failure<string>("Please select a file.");
                if (!File.Exists(FileName))
                    return Result.Failure<string>("The selected file '" + FileName + "' does not exist.");
                return Result.Success(new Uri(FileName).AbsoluteUri);
            }
            // A URL source is returned as typed, without any validation.
            return Result.Success(WebUrl);
        }

        public bool BeforeCommit()
        {
            Result<string> result = GetWsdlURLFromUI();
            // && binds tighter than ||, so the commit is refused when no URL can be built, or when
            // the URL has changed and the re-import fails. An unchanged URL commits without
            // importing again.
            if (result.Failed || result.Successful && result.Value != CurrentWsdlUrl && !TryImportWsdl())
                return false;
            return true;
        }
    }

}
