/*
 * Imports an app service package into a project folder the user picks, as a consumed service
 * document. Handle lists the project's folders in a selector. Once a folder is chosen,
 * ImportAppService decodes the package file from base64 on disk, parses it and checks its
 * protocols. It then asks for a name, and adds, saves and opens the new document. Any step that
 * yields no value stops the import, and a protocol mismatch also shows an error dialog.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Storage;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.Utility.Trees;
using Zenranix.Modeler.WindowsShell;
using Zenranix.Modeler.AppStoreIntegration;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zenranix.Modeler.AppStoreConnector;

namespace Zenranix.Modeler.Integration
{
	/// <summary>
	/// Exported through MEF under the IAppStoreTypeHandler contract.
	/// </summary>
	[Export(typeof(IAppStoreTypeHandler))]
	public class AppServiceImporter : IAppStoreTypeHandler
	{
		public AppType HandledType {
			get {
				return AppType.AppService;
			}
		}

		public bool Handle (IProject project, HandlerInfo info)
		{
			var nodes = Trees.GetModuleNodes (project, false, folder => false, ModuleCategory.Folders).ToList ();
			var folderResult = GeneralSelector.Select<FolderBase> ("Select folder", nodes, false, null, true, null, null, false, null);
			if (folderResult.HasValue) {
				ImportAppService (folderResult.Value, info);
			}

			// This reports only whether a folder was picked, so a later cancel or load failure
			// inside ImportAppService still returns true.
			return folderResult.HasValue;
		}

		static void ImportAppService (FolderBase folderBase, HandlerInfo info)
		{
			var project = folderBase.GetProject ();

			var msdLoadResult = LoadMsdBase64 (info.FilePath);
			if (!msdLoadResult.HasValue) {
				return;
			}

			var msd = msdLoadResult.Value;
			var nameResult = AskName (folderBase, msd.Metadata.Name);
			if (!nameResult.HasValue) {
				return;
			}

			var name = nameResult.Value;
			var appService = new ConsumedAppService (folderBase, msd, name);
			// App store details are copied only when an app id is present.
			if (!string.IsNullOrEmpty (info.AppId)) {
				appService.FromAppStore = true;
				appService.AppStoreGuid = info.AppId;
				appService.AppStoreVersionGuid = info.VersionId;
				appService.AppStoreVersion = info.Version;
			}

			folderBase.AddDocument (appService, true, true);

			StorageUI.Save (appService);
			project.RaiseStructureChanged ();
			DocumentUtil.Edit (appService, null, false);
		}

		static Option<Msd> LoadMsdBase64 (string packageFilePath)
		{
			// Decoding rewrites the file in place, so the same path handed to LoadMsdBinary now
			// holds the binary content.
			ConvertBase64File (packageFilePath);
			return LoadMsdBinary (packageFilePath);
		}

		public static Option<Msd> LoadMsdBinary (string packageFilePath)
		{
			var msdFile = new MsdFile ();
			bool success = msdFile.Load (packageFilePath);
			if (!success) {
				return default( Option<Msd> );
			}

			var result = new MsdParser ().Parse (msdFile);
			if (!result.HasValue) {
				return result;
			}

			var msd = result.Value;
			var msdProtocols = msd.Metadata.SupportedProtocols;
			var ourProtocols = PublishedServiceBase.SupportedProtocols.ToSet ();
			// The package is accepted if it shares at least one protocol with
			// PublishedServiceBase; with no shared protocol it falls through to the error.
			if (msdProtocols.OverlapsWith (ourProtocols)) {
				return result;
			}

			var ourProtocolsDisplayValue = PublishedServiceBase.SupportedProtocols.CommaSeparated ();
			var msdProtocolsDisplayValue = msd.Metadata.SupportedProtocols.CommaSeparated ();

			Dialogs.Error (string.Format (
				"This version of the Modeler supports protocols ({0}). None of these match the protocols of the imported component ({1}).",
				ourProtocolsDisplayValue,
				msdProtocolsDisplayValue));

			return default( Option<Msd> );
		}

		public static void ConvertBase64File (string packageFilePath)
		{
			var rawBytes = File.ReadAllBytes (packageFilePath);
			// The text is read in the platform default encoding, and invalid base64 makes
			// FromBase64String throw before the write, leaving the file as it was.
			var base64 = Encoding.Default.GetString (rawBytes);
			var convertedRawBytes = Convert.FromBase64String (@base64);
			File.WriteAllBytes (packageFilePath, convertedRawBytes);
		}

		public static Option<string> AskName (IFolder folder, string suggestedName)
		{
			var viewParameters = new ViewParameters ();
			viewParameters.AddParameter ("Folder", folder);
			viewParameters.AddParameter ("SuggestedName", suggestedName);
			// An empty option here makes ImportAppService stop before any document is created.
			return (Option<string>)ViewFactory.CreateView (ViewType.AskNameDialog, viewParameters);
		}
	}
}
