/*
 * Looks up a query by name in the connection document and, if it exists, shows its usages in the
 * host's find-results pane; the command reports success in every case.
 */
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using static Zenranix.DatabaseConnector.Services.StudioProServices;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    internal class MxFindUsageCommand : MxCommandBase
    {
        private readonly IDatabaseConnection DatabaseConnectionDocument;

        public MxFindUsageCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.FIND_USAGE;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        public override void Execute()
        {
            var databaseQueryDocument = new MxDatabaseQuery(ExtensionState.GetInstance.Model, DatabaseConnectionDocument);
            // Only the query document is used; the status returned alongside it is discarded.
            var (queryDocument, _) = DatabaseQueryUtils.GetExistingQueryWithQueryStatus(databaseQueryDocument, DatabaseConfigurationDTO.QueryName);
            if (queryDocument != null)
            {
                FindResultsPaneService.ShowUsagesOf(queryDocument);
            }
            // Success is set even when no query matched the name, so a missing query produces no
            // error result.
            ResultDTO.IsSuccess = true;
        }
    }
}
