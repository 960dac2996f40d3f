using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    class MxRenameQueryNameCommand : MxCommandBase
    {
        readonly IDatabaseConnection DatabaseConnectionDocument;

        /// <summary>
        /// MxRenameQueryNameCommand constructor to rename query name in model.
        /// </summary>
        /// <param name="aDatabaseConfigurationDTO"></param>
        /// <param name="aDatabaseConnectionDocument"></param>
        public MxRenameQueryNameCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.RenameQueryName;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        /// <summary>
        /// This method update query name in document and return the query as JSon string.
        /// </summary>
        public override void Execute()
        {
            MxDatabaseQuery memQuery = new(ExtensionState.GetInstance.Model, DatabaseConnectionDocument);
            // Success comes from EditQueryName, which also receives the result object to report
            // its own outcome.
            ResultDTO.IsSuccess = memQuery.EditQueryName(DatabaseConfigurationDTO.QueryName, DatabaseConfigurationDTO.ExistingQueryName, ResultDTO);
            // The query list is refreshed whether or not the rename succeeded, so the caller
            // always shows the current names.
            ResultDTO.QueryList = new MxReadDocument(DatabaseConnectionDocument).GetQueryNames();
        }
    }
}
