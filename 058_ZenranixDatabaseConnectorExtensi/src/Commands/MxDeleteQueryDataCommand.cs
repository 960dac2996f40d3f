/*
 * Removes a named query from the connection document and reports the outcome: IsSuccess mirrors
 * the removal result, the query list is reread afterwards, and a translation message carries the
 * query name.
 */
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    internal class MxDeleteQueryDataCommand : MxCommandBase
    {
        private readonly IDatabaseConnection DatabaseConnectionDocument;
        public MxDeleteQueryDataCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.DELETE_QUERY;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        public override void Execute()
        {
            MxDatabaseQuery databaseQueryDocument = new MxDatabaseQuery(ExtensionState.GetInstance.Model, DatabaseConnectionDocument);
            ResultDTO.IsSuccess = databaseQueryDocument.RemoveQueryFromDocument(DatabaseConfigurationDTO.QueryName);
            // The list is refreshed whether or not the removal succeeded, so the caller always
            // sees the document's current queries.
            ResultDTO.QueryList = new MxReadDocument(DatabaseConnectionDocument).GetQueryNames();
            TranslationMessageDto translationMessage = new TranslationMessageDto();
            // M004 is used on success and E002 on failure, and both carry the queryName entry.
            translationMessage.MessageCode = ResultDTO.IsSuccess ? "M004" : "E002";
            translationMessage.MessageData.Add("queryName", DatabaseConfigurationDTO.QueryName);
            ResultDTO.TranslationMessageData = translationMessage;
        }
    }
}
