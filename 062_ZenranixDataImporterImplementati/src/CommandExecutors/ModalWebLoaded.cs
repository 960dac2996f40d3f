/*
 * Supplies a free document name for a new data importer template once the modal web page has
 * loaded. The third argument must be an IFolderBase. Its module is looked up, and ModelUtils is
 * asked for a unique ITemplate document name based on "DataImporter" within that module. The name
 * is returned as plain text in Data, and any other third argument gives a failed response.
 */
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Utils;
using Zenranix.StudioPro.ExtensionsAPI.Model.ExcelDataImporter;
using Zenranix.StudioPro.ExtensionsAPI.Model.Projects;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    internal class ModalWebLoaded : ICommandExecutor
    {
        private readonly string jsonString;
        private ModalWebLoaded() { }
        public ModalWebLoaded(string jsonString)
        {
            this.jsonString = jsonString;
        }
        public string Execute(params object[] args)
        {
            var response = new PostMessageCommandResponse();
            // A null or empty args array throws MxException before any lookup; the folder itself
            // is taken from index 2.
            if (args == null || args.Length == 0)
            {
                throw new MxException(MxExceptionConstants.EX_MESSAGE_004);
            }
            if (args[2] is IFolderBase folderBase)
            {

                IModule module = ModelUtils.GetModuleFromFolderBase(folderBase);
                // Uniqueness is checked against ITemplate documents in the module that contains
                // the given folder.
                string uniqueDocumentName = ModelUtils.GetUniqueDocumentName<ITemplate>("DataImporter", ExtensionState.GetInstance.Model, module);

                response.IsSuccess = true;
                response.Message = "Available document name retrieved successfully";
                response.Data = uniqueDocumentName;
            }
            else
            {
                response.IsSuccess = false;
                response.Message = MxExceptionConstants.EX_MESSAGE_042;
                response.Title = MxExceptionConstants.EX_MESSAGE_042;
            }
            return JsonUtils.GetJson(response);
        }
    }
}
