using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    /// <summary>
    /// Save query command.
    /// </summary>
    public class MxSaveQueryCommand : MxCommandBase
    {
        readonly IDatabaseConnection DatabaseConnectionDocument;

        /// <summary>
        /// MxSaveQueryCommand constructor to save query data in document.
        /// </summary>
        /// <param name="aDatabaseConfigurationDTO"></param>
        /// <param name="aDatabaseConnectionDocument"></param>
        public MxSaveQueryCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.SaveQuery;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        /// <summary>
        /// This method add query to current model and return updated query list.
        /// </summary>
        public override void Execute()
        {
            MxDatabaseQuery mxDatabaseQuery = new(ExtensionState.GetInstance.Model, DatabaseConnectionDocument);
            // The result is set only after the add returns, so an exception leaves IsSuccess
            // unset.
            mxDatabaseQuery.AddQueryToDocument(DatabaseConfigurationDTO);
            ResultDTO.IsSuccess = true;
            ResultDTO.QueryList = new MxReadDocument(DatabaseConnectionDocument).GetQueryNames();
        }
    }
}
