/*
 * App store handler for app service packages. The user picks a module folder, then the package
 * file is decoded from Base64 in place and parsed into an Msd. The Msd is rejected unless its
 * protocols overlap those PublishedServiceBase supports. The user then names a new consumed app
 * service, which is added to the folder, saved, announced through a structure change and opened
 * for editing. Cancelling a prompt or failing the protocol check adds nothing.
 */
using System;
using System.ComponentModel.Composition;
using System.IO;
using System.Text;
using System.Linq;
using Zenranix.Modeler.AppStoreIntegration;
using Zenranix.Modeler.Common;
using Zenranix.Modeler.Core;
using Zenranix.Modeler.Integration.WebServices;
using Zenranix.Modeler.Operations;
using Zenranix.Modeler.Projects;
using Zenranix.Modeler.Utility;
using Zenranix.Modeler.WindowsShell;

namespace Zenranix.Modeler.Integration.AppServices
{
    [Export(typeof(IAppStoreTypeHandler))]
    public class AppServiceImporter : IAppStoreTypeHandler
    {
        public AppType HandledType { get { return AppType.AppServices; } }

        public bool Handle(IProject project, HandlerInfo info)
        {
            var possibleModules = project.GetModuleNodes(false, folder => false, ModuleCategory.All).ToList();
            var folder = GeneralSelector.Select<FolderBase>("Select folder", possibleModules);

            if (folder.HasValue)
                ImportAppService(folder.Value, info);
            
            // Reports only whether a folder was chosen, even if the later import was cancelled or
            // rejected.
            return folder.HasValue;
        }

        private static void ImportAppService(FolderBase folderBase, HandlerInfo info) 
        {
            var project = folderBase.GetProject();

            // Decoding rewrites the file at info.FilePath, so afterwards it holds the binary
            // package rather than the Base64 text.
            var msd = LoadMsdBase64(info.FilePath);
            if (!msd.HasValue) 
            {
                return;
            }

            Msd value = msd.Value;
            var result = ConsumedAppServiceType.Instance.AskUserForName(folderBase, value.Metadata.Name);
            if (!result.HasValue) 
            {
                return;
            }

            var s = result.Value;
            var consumedAppService = new ConsumedAppService(folderBase, value, s);
            // App store identifiers are recorded only when an AppId is present.
            if (!string.IsNullOrEmpty(info.AppId)) 
            {
                consumedAppService.FromAppStore = true;
                consumedAppService.AppStoreGuid = info.AppId;
                consumedAppService.AppStoreVersionGuid = info.VersionId;
                consumedAppService.AppStoreVersion = info.Version;
            }

            // The document is added to the folder before saving. The structure change is then
            // raised and the editor opened.
            folderBase.AddDocument(consumedAppService, true, true);
            StorageUI.Save(consumedAppService);
            project.RaiseStructureChanged();
            DocumentUtil.Edit(consumedAppService, null, false);
        }

        private static Option<Msd> LoadMsdBase64(string packageFilePath) 
        {
            ConvertBase64File(packageFilePath);
            return LoadMsdBinary(packageFilePath);
        }

        public static Option<Msd> LoadMsdBinary(string packageFilePath)
        {
            IMsdFile msdFile = new MsdFile().Load(packageFilePath);
            var msd = new MsdParser().Parse(msdFile);

            // At least one shared protocol is enough. If the client supports A and B, a package
            // listing B and C is accepted, while one listing only C gets the error dialog.
            if (msd.Metadata.SupportedProtocols.OverlapsWith(PublishedServiceBase.SupportedProtocols.ToSet()))
                return new Option<Msd>(msd);
            
            var clientSupportedProtocols = PublishedServiceBase.SupportedProtocols.CommaSeparated();
            var importedSupportedProtocols = msd.Metadata.SupportedProtocols.CommaSeparated();
            Dialogs.Error(string.Format("This version of the Modeler supports protocols ({0}). None of these match the protocols of the imported component ({1}).",
                clientSupportedProtocols, importedSupportedProtocols));
            // An empty Option signals rejection; callers check HasValue.
            return new Option<Msd>();
        }

        public static void ConvertBase64File(string packageFilePath) 
        {
            var array = File.ReadAllBytes(packageFilePath);
            var s = Encoding.Default.GetString(array);
            // FromBase64String throws on text that is not valid Base64, and the file is written
            // only after decoding succeeds.
            var bytes = Convert.FromBase64String(s);
            File.WriteAllBytes(packageFilePath, bytes);
        }
    }
}
