/*
 * Turns the action type requested by the wizard page into the command object that performs it.
 * Each supported ActionTypes value maps to one command class, built from the configuration DTO
 * and, for commands that read or change the model, the connection document.
 */
using System;
using Zenranix.DatabaseConnector.Extension.Commands;
using Zenranix.DatabaseConnector.Extension.Commands.LivePreview;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Factory
{
    public static class MxDatabaseCommandsFactory
    {
        /// <summary>
        /// A new command is built on every call, so no command state carries over between requests.
        /// An action type not listed here throws NotSupportedException with the error code "E022".
        /// </summary>
        public static MxCommandBase GetMxCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument)
        {
            switch (aDatabaseConfigurationDTO.ActionType)
            {
                case ActionTypes.SAVE_CONNECTION:
                    return new MxSaveCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                // These live preview commands are built from the DTO alone and are not given the
                // connection document.
                case ActionTypes.EXECUTE_LIVE_PREVIEW:
                    return new MxExecuteLivePreviewCommand(aDatabaseConfigurationDTO);
                case ActionTypes.TEST_CONNECTION:
                    return new MxTestConnectionLivePreviewCommand(aDatabaseConfigurationDTO);
                case ActionTypes.GET_SCHEMA:
                    return new MxGetSchemaLivePreviewCommand(aDatabaseConfigurationDTO);
                case ActionTypes.CREATE_ENTITY_MAPPING:
                    return new MxCreateEntityMappingCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.USE_RESPONSE:
                    return new MxUseResponseLivePreviewCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                // Both action types share MxDummyCommand, so they reach the command pipeline
                // without any model work here.
                case ActionTypes.ADD_PARAMETER:
                case ActionTypes.DELETE_LIVE_PREVIEW_RESPONSE:
                    return new MxDummyCommand(aDatabaseConfigurationDTO);
                case ActionTypes.POPULATE_QUERY_DATA:
                    return new MxPopulateQueryDataCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.DELETE_QUERY_DATA:
                    return new MxDeleteQueryDataCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.RENAME_QUERY_NAME:
                    return new MxRenameQueryNameCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.FIND_USAGE:
                    return new MxFindUsageCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.SAVE_QUERY:
                    return new MxSaveQueryCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.GET_QUERY_DATA:
                    return new MxGetQueryDataCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.REUSE_ENTITY:
                    return new MxReuseEntityCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.CONFIGURE_SCHEMA_INFO:
                    return new MxConfigureSchemaInfoCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                case ActionTypes.SAVE_INTERMEDIATE_QUERY:
                    return new MxSaveIntermediateQueryCommand(aDatabaseConfigurationDTO, aDatabaseConnectionDocument);
                // Any action type not listed above ends here.
                default:
                    throw new NotSupportedException("E022");
            }
        }
    }
}
