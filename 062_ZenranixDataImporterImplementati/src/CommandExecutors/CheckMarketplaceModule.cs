/*
 * Looks up the DataImporter module in the current model and reports in JSON whether its app store
 * version passes CommonUtils.CheckRuntimeModuleCompatibility. There are three outcomes: module
 * absent, version rejected, or success with the version in Data. Any exception, from the lookup or
 * the check, becomes an unsuccessful response carrying the exception's message and a fixed title.
 */
using System;
using Zenranix.DataImporter.Implementations.Constants;
using Zenranix.DataImporter.Implementations.DTO;
using Zenranix.DataImporter.Implementations.Exceptions;
using Zenranix.DataImporter.Implementations.PostMessageProcessor;
using Zenranix.DataImporter.Implementations.Utils;

namespace Zenranix.DataImporter.Implementations.CommandExecutors
{
    /// <summary>
    /// Checks that the app holds the DataImporter Marketplace module, whose Java actions the build
    /// calls, in version 1.4.0 or later. Data is the module's version.
    /// </summary>
    internal class CheckMarketplaceModule : ICommandExecutor
    {
        private const string DATA_IMPORTER_MODULE = "DataImporter";
        private readonly string jsonString;

        private CheckMarketplaceModule()
        {
        }

        public CheckMarketplaceModule(string jsonString)
        {
            this.jsonString = jsonString;
        }

        public string Execute(params object[] args)
        {
            var response = new PostMessageCommandResponse();
            try
            {
                // The module is looked up by the constant name above; a null result means the
                // model holds no module of that name.
                var module = ModelUtils.GetModule(ExtensionState.GetInstance.Model, DATA_IMPORTER_MODULE);
                if (module == null)
                {
                    response.IsSuccess = false;
                    response.Message = MxExceptionConstants.EX_MESSAGE_027;
                }
                else if (CommonUtils.CheckRuntimeModuleCompatibility(module.AppStoreVersion) < 0)
                {
                    // A negative comparison result rejects the version; Data still carries the
                    // rejected version, unlike the missing-module case, which leaves Data unset.
                    response.IsSuccess = false;
                    response.Message = MxExceptionConstants.EX_MESSAGE_028;
                    response.Data = module.AppStoreVersion;
                }
                else
                {
                    // Only a result of zero or more reaches here, so an exactly matching version
                    // counts as compatible.
                    response.IsSuccess = true;
                    response.Message = CommandCode.CheckMarketplaceModule.ToString();
                    response.Data = module.AppStoreVersion;
                }
            }
            catch (Exception ex)
            {
                var commandExecutionException = new CommandExecutionException(ex.Message, ex);
                response.IsSuccess = false;
                response.Message = commandExecutionException.Message;
                response.Title = MxExceptionConstants.EX_MESSAGE_037;
            }

            return JsonUtils.GetJson(response);
        }
    }
}
