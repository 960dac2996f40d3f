/*
 * A form for choosing whether a WSDL comes from a URL or a local file and importing it. The
 * resulting description is held on the form until the dialog is confirmed. The constructor derives
 * the mode from whether the service's stored URL is a file URL. TryImportWsdl compiles the WSDL
 * behind a progress indicator and keeps asking for credentials while the server answers with an
 * authentication challenge. It reports unsupported constructs, then replaces CurrentWsdlUrl and
 * CurrentWsdlDescription and raises CurrentWsdlUrlChanged. OnOKPressed refuses to close while the
 * entered location differs from the last one imported.
 */
using Zenranix.Common;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.UIFramework.Progress;
using Zenranix.Modeler.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace Zenranix.Modeler.Integration.View
{
    public class WsdlSourceSelector : DefaultFormSpec
    {
        private readonly IImportedWebService importedWebService;
        private readonly IWsdlCompiler wsdlCompiler;
        private readonly IDialogs dialogs;
        private readonly IDialogManager dialogManager;
        private readonly IAskForCredentialsFactory askForCredentialsFactory;

        /// <summary>
        /// Initialised with an empty handler so the event can be raised even when nobody has
        /// subscribed.
        /// </summary>
        public event Action CurrentWsdlUrlChanged = () => { };
        public WsdlSourceSelector(IImportedWebService importedWebService, IWsdlCompiler wsdlCompiler, IDialogManager dialogManager, IDialogs dialogs, IAskForCredentialsFactory askForCredentialsFactory)
        {
            this.importedWebService = importedWebService;
            this.wsdlCompiler = wsdlCompiler;
            this.dialogs = dialogs;
            this.dialogManager = dialogManager;
            this.askForCredentialsFactory = askForCredentialsFactory;
            IsWebSource = !importedWebService.WsdlUrl.StartsWith("file:///");
            if (!IsWebSource)
            {
                FileName = importedWebService.WsdlUrl.Substring(8).Replace('/', '\\').Replace("%20", " ");
                CurrentWsdlUrl = new Uri(FileName).AbsoluteUri;
            }
            else
            {
                WebUrl = importedWebService.WsdlUrl;
                CurrentWsdlUrl = WebUrl;
            }
            CurrentWsdlDescription = importedWebService.WsdlDescription;
        }

        public override string Title
        {
            get { return "WSDL Source"; }
        }

        /// <summary>
        /// The location of the last successful import, compared with WsdlUrl in OnOKPressed.
        /// </summary>
        public string CurrentWsdlUrl { get; private set; }
        public IWsdlDescription CurrentWsdlDescription { get; private set; }

        private string FileName { get; set; }
        public string WebUrl { get; set; }
        public bool IsWebSource { get; set; }

        /// <summary>
        /// The location currently entered, in the same form as CurrentWsdlUrl: the raw web URL, or
        /// the file name turned into an absolute file URI.
        /// </summary>
        private string WsdlUrl
        {
            get
            {
                if (IsWebSource)
                {
                    return WebUrl;
                }
                return new Uri(FileName).AbsoluteUri;
            }
        }

        public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
        {
            grp.AddRadioButtonsBool("WSDL source", "URL", "File", false).Get(() => IsWebSource).Set(v => IsWebSource = v).ShowLabel(false);
            var layout = grp.AddTable();

            var col = layout.AddColumn(ColumnWidth.AutoExpand);
            // The mode is read once, when the controls are collected.
            if (IsWebSource)
            {
                col.AddTextBoxAndButton("URL", "Import...", () => TryImportWsdl(WebUrl)).Get(() => WebUrl).Set(v => WebUrl = v).ShowLabel(false);
            }
            else
            {
                AddFileSelector(col);
            }

            // The null-conditional call compared with true treats a missing description as having
            // no entries, so the Show button appears only when there is something to show.
            if (CurrentWsdlDescription?.WsdlEntries.Any() == true)
            {
                layout.AddColumn(ColumnWidth.Spacing);
                layout.AddColumn(ColumnWidth.SizeToContent).AddButton("&Show...", () => dialogManager.ShowEtoDialog(ShowWsdl.ContentsDialog(CurrentWsdlDescription)));
            }
        }

        public void AddFileSelector(IGroup grp)
        {
            grp.AddSelector<string>("File", OnSelectObject).Get(() => FileName).Set(v => FileName = v).ShowLabel(false);
        }

        /// <summary>
        /// A cancelled file dialog returns null and counts as not imported. A chosen file is
        /// imported at once, and the selector receives the path only when the import succeeds;
        /// otherwise it gets a cancel result.
        /// </summary>
        private SelectorResult<string> OnSelectObject(string file)
        {
            string text = this.dialogs.OpenFile("Import WSDL File", "WSDL Files (*.wsdl)|*.wsdl|XML Files (*.xml)|*.xml|All Files (*.*)|*.*", file);
            bool imported;
            if (text == null)
            {
                imported = false;
            }
            else
            {
                imported = this.TryImportWsdl(new Uri(text).AbsoluteUri);
            }
            SelectorResult<string> selectorResult;
            if (!imported)
            {
                selectorResult = SelectorResult.Cancel<string>();
            }
            else
            {
                selectorResult = SelectorResult.New<string>(text);
            }
            return selectorResult;
        }

        /// <summary>
        /// URL mode always passes. OnOKPressed passes false, so there only an empty file name is
        /// rejected.
        /// </summary>
        public bool CheckFile(bool alsoCheckFileExists)
        {
            if (this.IsWebSource)
            {
                return true;
            }
            if (string.IsNullOrEmpty(this.FileName))
            {
                this.dialogs.Error("Please select a file.");
                return false;
            }
            if (alsoCheckFileExists && !System.IO.File.Exists(this.FileName))
            {
                this.dialogs.Error("The selected file '" + this.FileName + "' does not exist.");
                return false;
            }
            return true;
        }

        public bool TryImportWsdl(string url)
        {
            var messages = new List<string>();
            var wsdlDescriptionResult = default(Result<IWsdlDescription>);
            // The first attempt is made without credentials; the lambda stores its result in the
            // local.
            ProgressUtil.Do($"Reading from {url}...", () => wsdlDescriptionResult = BuildWsdlDescription(url, messages));

            IAskForCredentials askForCredentials = askForCredentialsFactory.Create();
            // A realm is found only when the failure is an authentication challenge, and the loop
            // below runs until a response no longer carries one.
            var realm = Network.GetAuthenticationChallengeRealm(wsdlDescriptionResult.Exception);
            bool triedWithAuthentication = false;

            while (realm.HasValue)
            {
                // A URL that does not parse still yields a Uri for the credential prompt through
                // this placeholder.
                if (!Uri.TryCreate(url, UriKind.RelativeOrAbsolute, out var testUri))
                {
                    testUri = new Uri("http://example.com");
                }
                // triedWithAuthentication is false on the first prompt and true on every later
                // one.
                var usernamePassword = askForCredentials.Ask(testUri, realm.Value, triedWithAuthentication);

                if (!usernamePassword.HasValue)
                {
                    // Cancelling the prompt aborts the import and leaves the current URL and
                    // description unchanged.
                    return false;
                }
                // Messages are reset so that only the last attempt's unsupported-construct notes
                // are reported.
                messages = new List<string>();

                var credential = new NetworkCredential(usernamePassword.Value.Username, usernamePassword.Value.Password);
                ProgressUtil.Do($"Reading from {url} with authentication...", () => wsdlDescriptionResult = BuildWsdlDescription(url, messages, credential));
                realm = Network.GetAuthenticationChallengeRealm(wsdlDescriptionResult.Exception);
                triedWithAuthentication = true;
            }

            if (wsdlDescriptionResult.Failed)
            {
                dialogs.Error(wsdlDescriptionResult.ErrorMessage);
                return false;
            }

            if (messages.Any())
            {
                dialogs.Info("Some WSDL operations or XSD elements are not supported. See the details for more information about the unsupported constructs.", string.Join(Environment.NewLine, messages));
            }

            // State changes only after a successful read, so a failed or cancelled import keeps
            // the previous description.
            CurrentWsdlUrl = url;
            CurrentWsdlDescription = wsdlDescriptionResult.Value;
            this.CurrentWsdlUrlChanged();

            return true;
        }

        /// <summary>
        /// Compiler failures are wrapped with their exception so TryImportWsdl can detect an
        /// authentication challenge. When any service exposes more than one port, the port
        /// selection dialog is shown before the description is built. The current description is
        /// passed to the builder along with the new WSDL.
        /// </summary>
        private Result<IWsdlDescription> BuildWsdlDescription(string url, IList<string> messages, ICredentials credentials = null)
        {
            var compiledWsdlResult = wsdlCompiler.FromUrl(importedWebService.GetProject(), url, credentials);
            if (compiledWsdlResult.Failed)
            {
                return Result.Failure<IWsdlDescription>(compiledWsdlResult.Exception, compiledWsdlResult.ErrorMessage);
            }
            var infos = compiledWsdlResult.Value.GetServicePortInfos();
            if (infos.Any(p => p.PortInfos.Count > 1))
            {
                var dialog = new SelectPortsEditor(infos);
                dialogManager.ShowEtoDialog(dialog);
            }
            return WsdlDescriptionBuilder.BuildDescription(importedWebService, compiledWsdlResult.Value, infos, CurrentWsdlDescription, messages);
        }

        public override bool OnOKPressed()
        {
            if (!CheckFile(false))
            {
                return false;
            }
            // Catches a URL or file changed after the last import without pressing Import again.
            if (WsdlUrl != CurrentWsdlUrl)
            {
                dialogs.Error("The URL or File has changed, but has not yet been imported. Please press 'Import' before pressing 'OK'");
                return false;
            }
            return true;
        }
    }
}
