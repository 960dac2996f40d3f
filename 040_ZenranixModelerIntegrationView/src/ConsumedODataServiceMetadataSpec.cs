/*
 * Builds the dialog that picks where a consumed OData service's metadata comes from, either a URL
 * or a local file, and imports it. Choosing a source runs the import under a progress dialog and
 * asks for credentials through a factory. On success it writes the source location and the parsed
 * contract back onto the service and keeps the result in Metadata. Metadata the service already
 * stores is parsed once in the constructor. OK is refused while Metadata is still null, so a
 * service with no stored metadata must import before the dialog can close.
 */
using System;
using Zenranix.Common;
using Zenranix.Modeler.Core.Gui;
using Zenranix.Modeler.UIFramework;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Logging;

namespace Zenranix.Modeler.Integration.View
{
	public class ConsumedODataServiceMetadataSpec : DefaultFormSpec
	{
		private static readonly Utility.Logging.ILogger logger = LogManager.GetCurrentClassLogger();

		private readonly ConsumedODataService service;
		private readonly IODataMetadataReader metadataReader;
		private readonly IProgressDialog progressDialog;
		private readonly IDialogs dialogs;
		private readonly IDialogManager dialogManager;
		private readonly IAskForCredentialsFactory askForCredentialsFactory;

		/// <summary>
		/// True selects the URL source and false the file source; it starts from
		/// service.IsWebSource and is changed by the radio buttons.
		/// </summary>
		private bool fromUrl;

		public override string Title
		{
			get { return "Metadata Editor"; }
		}

		/// <summary>
		/// Holds the last successfully parsed metadata and stays null until stored metadata is
		/// loaded or an import succeeds, which OnOKPressed checks.
		/// </summary>
		private ODataMetadata Metadata { get; set; }

		public ConsumedODataServiceMetadataSpec(ConsumedODataService service,
			IODataMetadataReader metadataReader,
			IProgressDialog progressDialog,
			IDialogs dialogs,
			IDialogManager dialogManager,
			IAskForCredentialsFactory askForCredentialsFactory
		)
		{
			this.service = service;
			this.metadataReader = metadataReader;
			this.progressDialog = progressDialog;
			this.dialogs = dialogs;
			this.dialogManager = dialogManager;
			this.askForCredentialsFactory = askForCredentialsFactory;

			fromUrl = service.IsWebSource;
			// Stored metadata is re-read with its references and hash, so an existing service
			// opens with Metadata already set.
			if (!String.IsNullOrEmpty(service.Metadata))
			{
				Metadata = LoadMetadata();
			}
		}

		public override void CollectControls(IGroup grp, IUIFrameworkForm uiForm)
		{
			var selection = new[] { "URL", "File" };

			var importFrom = grp.AddRadioButtons("&Import from", selection, s => s);
			importFrom
			.Get(() =>
			{
				// With fromUrl true the radio shows "URL" (index 0); picking "File" sets fromUrl
				// to false, because only index 0 compares equal in the setter.
				return selection[fromUrl ? 0 : 1];
			})
			.Set(v =>
			{
				fromUrl = (v == selection[0]);
			});

			// Only one of the two source rows is added, chosen by the value of fromUrl when the
			// controls are collected.
			if (fromUrl)
			{
				var url = grp.AddTextBoxAndButton("&URL", "E&dit...", DownloadFromUrl);
				// The URL box stays empty unless the service is a web source.
				url.Get(() => service.IsWebSource ? service.MetadataUrl : String.Empty);
			}
			else
			{
				var file = grp.AddTextBoxAndButton("&File", "&Browse...", SelectFile);
				file.Get(() => service.MetadataFileName);
			}
		}

		public override bool OnOKPressed()
		{
			if (Metadata == null)
			{
				Dialogs.Error("The metadata cannot be empty.");
				return false;
			}
			return base.OnOKPressed();
		}

		private ODataMetadata LoadMetadata()
		{
			return this.progressDialog.Do("Loading metadata...", () =>
			{
				return this.metadataReader.Read(this.service.Metadata, this.service.MetadataReferences, this.service.MetadataHash);
			});
		}

		private void DownloadFromUrl()
		{
			var form = new StringEditorForm("Metadata URL", this.service.MetadataUrl);
			if (!this.dialogManager.ShowEtoDialog(form))
			{
				return;
			}

			// A string that does not parse as a URI fails before any import runs; otherwise the
			// URI is imported, and either failure goes to ShowError.
			var uriResult = UriUtil.FromString(form.Text)
				.Then(ImportMetadata);
			if (uriResult.Failed)
			{
				this.ShowError(uriResult);
				return;
			}

			// An empty option leaves the service and Metadata untouched; only present metadata
			// updates the URL, the contract and Metadata together.
			if (uriResult.Value.HasValue)
			{
				this.service.MetadataUrl = form.Text;
				this.service.UpdateContractWithoutEndpoint(uriResult.Value.Value);
				this.Metadata = uriResult.Value.Value;
			}
		}

		private void SelectFile()
		{
			var fileName = this.dialogs.OpenFile("Import Metadata File", "XML Files (*.xml)|*.xml|All Files (*.*)|*.*", service.MetadataFileName);
			if (string.IsNullOrEmpty(fileName))
			{
				return;
			}

			var uriResult = UriUtil.FromString(fileName);
			var metadataResult = uriResult.Then(ImportMetadata);

			if (metadataResult.Failed)
			{
				this.ShowError(metadataResult);
				return;
			}

			if (metadataResult.Value.HasValue)
			{
				// The file is stored as its absolute URI, so for file imports MetadataUrl holds a
				// file URI rather than the plain path.
				this.service.MetadataUrl = uriResult.Value.AbsoluteUri;
				this.service.UpdateContractWithoutEndpoint(metadataResult.Value.Value);
				this.Metadata = metadataResult.Value.Value;
			}
		}

		private Result<Option<ODataMetadata>> ImportMetadata(Uri uri)
		{
			return this.progressDialog.Do("Importing...", () => ParseMetadata(uri));
		}

		private Result<Option<ODataMetadata>> ParseMetadata(Uri uri)
		{
			try
			{
				// Credentials are created for each import, inside the progress dialog call and
				// before reading.
				var credentials = this.askForCredentialsFactory.Create();
				var metadata = this.metadataReader.Read(uri, credentials);

				return Result.Success<Option<ODataMetadata>>(metadata);
			}
			catch (Exception e)
			{
				// Any exception from credential creation or reading becomes a failed Result, so
				// callers branch on Failed instead of catching.
				return Result.Failure<Option<ODataMetadata>>(e, "An error occurred while retrieving the metadata");
			}
		}

		private void ShowError(Result<Option<ODataMetadata>> result)
		{
			if (result.Exception != null)
			{
				LoggerUtil.Error(logger, "{0}: {1}", result.ErrorMessage, result.Exception);
				// The dialog shows the inner exception's message when there is one and the outer
				// message otherwise, while the log gets the whole exception.
				dialogs.Error(result.ErrorMessage, result.Exception.InnerException?.Message ?? result.Exception.Message);
			}
			else
			{
				dialogs.Error(result.ErrorMessage);
			}
		}
	}
}
