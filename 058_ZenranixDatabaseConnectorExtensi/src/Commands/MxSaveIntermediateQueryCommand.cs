/*
 * Adds a query to a database connection document without supplying any entities, then returns the
 * document's refreshed list of query names. Any existing query with the same name is looked up
 * first. It is passed both to a uniqueness check, which can throw, and to AddQueryToDocument along
 * with an empty entity list. The model comes from ExtensionState unless the three-argument
 * constructor supplies one.
 */
using System.Collections.Generic;
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    /// <summary>
    /// Save intermediate query command.
    /// </summary>
    public class MxSaveIntermediateQueryCommand : MxCommandBase
    {
        readonly IDatabaseConnection DatabaseConnectionDocument;
        /// <summary>
        /// Holds the model given at construction, which the query lookup and write use instead of
        /// reading ExtensionState at execution time.
        /// </summary>
        private readonly IModel Model;

        /// <summary>
        /// MxSaveIntermediateQueryCommand constructor to save query data in document.
        /// </summary>
        /// <param name="aDatabaseConfigurationDTO"></param>
        /// <param name="aDatabaseConnectionDocument"></param>
        public MxSaveIntermediateQueryCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument):
            this(aDatabaseConfigurationDTO, aDatabaseConnectionDocument, ExtensionState.GetInstance.Model)
        {
        }

        /// <summary>
        /// The two-argument constructor delegates here, passing ExtensionState's model.
        /// </summary>
        public MxSaveIntermediateQueryCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument, IModel aModel) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.SaveIntermediateQuery;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
            Model = aModel;
        }

        /// <summary>
        /// This method add query to current model and return updated query list.
        /// </summary>
        public override void Execute()
        {
            // With no connection document, the command returns without setting IsSuccess or the
            // query list.
            if (DatabaseConnectionDocument == null)
            {
                return;
            }

            
            // The name is read from QueryEntityMappingDto, so that object must be non-null or this
            // line throws a NullReferenceException.
            var queryName = DatabaseConfigurationDTO.QueryEntityMappingDto.QueryName;
            var memQuery = new MxDatabaseQuery(Model, DatabaseConnectionDocument);
            var databaseQuery = memQuery.GetQuery(queryName);
            // The check runs before the write, so if it throws, AddQueryToDocument is not reached.
            DatabaseQueryUtils.ValidateUniqueQueryNameOrThrow(DatabaseConfigurationDTO, databaseQuery);
            memQuery.AddQueryToDocument(new List<IEntity>(), DatabaseConfigurationDTO, databaseQuery);
            ResultDTO.QueryList = new MxReadDocument(DatabaseConnectionDocument).GetQueryNames();
            ResultDTO.IsSuccess = true;
        }
    }
}
