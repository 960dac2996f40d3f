/*
 * Looks up a named query in the database connection document and, when it exists, fills the result
 * with the document's query names and a query mapping built by MxPopulateQueryDataService, then
 * records that query as the connection's last selected query. When the query is missing, the
 * result is marked unsuccessful with a translation message that carries the query name, and the
 * model is not written. The model from ExtensionState is used both for the lookup and for the
 * transaction that stores the last selected query.
 */
using Zenranix.DatabaseConnector.Extension.Commands.Service;
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    class MxPopulateQueryDataCommand : MxCommandBase
    {
        readonly IDatabaseConnection DatabaseConnectionDocument;

        /// <summary>
        /// MxPopulateQueryDataCommand constructor to populate query data from existing model.
        /// </summary>
        /// <param name="aDatabaseConfigurationDTO"></param>
        /// <param name="aDatabaseConnectionDocument"></param>
        public MxPopulateQueryDataCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.PopulateQueryData;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        /// <summary>
        /// This method get a query from the model and return as JSON string to populate query data.
        /// </summary>
        public override void Execute()
        {
            MxDatabaseQuery memQuery = new(ExtensionState.GetInstance.Model, DatabaseConnectionDocument);
            var query = memQuery.GetQuery(DatabaseConfigurationDTO.QueryName);

            // A missing query returns early, so no query list, mapping or last selected query is
            // set; code E006 carries the requested name under the key queryName for the caller to
            // render.
            if (query == null)
            {
                ResultDTO.IsSuccess = false;

                TranslationMessageDto translationMessageData = new();

                translationMessageData.MessageCode = "E006";
                translationMessageData.MessageData.Add("queryName", DatabaseConfigurationDTO.QueryName);

                ResultDTO.TranslationMessageData = translationMessageData;
                return;
            }

            ResultDTO.IsSuccess = true;
            ResultDTO.QueryList = new MxReadDocument(DatabaseConnectionDocument).GetQueryNames();

            MxPopulateQueryDataService mxPopulateQueryDataService = new();

            var queryDTO = mxPopulateQueryDataService.PrepareQueryResultToPopulate(query);

            ResultDTO.QueryEntityMappingDto = queryDTO;

            // This is the last step, so the model is written only after the lookup succeeded and
            // the result is filled.
            SetLastSelectedQuery(query);
        }
        private void SetLastSelectedQuery(Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector.IDatabaseQuery databaseQuery)
        {
            // The assignment to LastSelectedQuery is made inside a transaction started on the
            // model and committed before the using block disposes the transaction.
            using (var transaction = ExtensionState.GetInstance.Model.StartTransaction("Started"))
            {
                DatabaseConnectionDocument.LastSelectedQuery = databaseQuery.QualifiedName;
                transaction.Commit();
            }
        }
    }
}
