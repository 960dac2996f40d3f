using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    /// <summary>
    /// Command to get query data from model.
    /// </summary>
    class MxGetQueryDataCommand : MxCommandBase
    {
        readonly IDatabaseConnection DatabaseConnectionDocument;

        /// <summary>
        /// MxGetQueryDataCommand constructor to get query data from model.
        /// </summary>
        /// <param name="aDatabaseConfigurationDTO"></param>
        /// <param name="aDatabaseConnectionDocument"></param>
        public MxGetQueryDataCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            // The action type is set at construction so the result identifies the command even if
            // Execute throws.
            ResultDTO.ActionType = ActionTypes.GetQueryData;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        /// <summary>
        /// This method get a query data from the model and return as JSon string.
        /// </summary>
        public override void Execute()
        {
            // The query is looked up by name in the given connection document, so the same name in
            // another document is not found.
            MxDatabaseQuery memQuery = new(ExtensionState.GetInstance.Model, DatabaseConnectionDocument);
            var query = memQuery.GetQuery(DatabaseConfigurationDTO.QueryName);
            // A missing query is not an error here: the result stays successful and simply carries
            // no query mapping.
            if (query != null)
            {
                QueryEntityMappingDto queryEntityMappingDto = new();
                queryEntityMappingDto.Query = query.Query;
                queryEntityMappingDto.QueryName = query.Name;
                queryEntityMappingDto.QueryParameterDTOList = ModelUtils.GetQueryParameterList(query);
                ResultDTO.QueryEntityMappingDto = queryEntityMappingDto;
            }

            ResultDTO.IsSuccess = true;
        }
    }
}
