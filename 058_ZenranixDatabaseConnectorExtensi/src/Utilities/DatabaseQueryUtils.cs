/*
 * Looks up a named query on a query document and reports whether it would be new. It also rejects
 * saving a new query mapping whose name is already taken, by throwing a save exception that
 * carries a translatable message.
 */
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Utilities;

public static class DatabaseQueryUtils
{
    public static (IDatabaseQuery? databaseQuery, bool isNewQueryMapping) GetExistingQueryWithQueryStatus(
        MxDatabaseQuery aMxDatabaseQuery, string aQueryName)
    {
        var existingDatabaseQuery = aMxDatabaseQuery.GetQuery(aQueryName);
        // A mapping counts as new exactly when the lookup found no query of that name.
        bool isNewQueryMapping = existingDatabaseQuery == null;
        return (existingDatabaseQuery, isNewQueryMapping);
    }

    public static void ValidateUniqueQueryNameOrThrow(DatabaseConfigurationDto aDatabaseConfigurationDTO,
        IDatabaseQuery? aDatabaseQuery)
    {
        // Only new mappings are checked, so re-saving an existing query under its own name passes.
        // The exception carries a comma-joined code-and-name text plus the "E011" message with the
        // query name.
        if (aDatabaseConfigurationDTO.IsNewQueryMapping && aDatabaseQuery != null)
        {
            var queryExistRespDTO = new TranslationMessageDto
            {
                MessageCode = "E011"
            };
            queryExistRespDTO.MessageData.Add("queryName", aDatabaseQuery.Name);
            throw new MxSaveQueryException(MessageUtils.JoinWithComma("E011", aDatabaseQuery.Name),
                queryExistRespDTO);
        }
    }
}
