/*
 * Creates, updates, renames and removes the query entries of one database connection document,
 * with each change made inside a single model transaction that is committed at the end. The two
 * AddQueryToDocument overloads share BuildDatabaseQuery, which sets the name, SQL text and query
 * type and then passes the DTO to MxQueryParameter to add parameters. The first overload can also
 * rebuild table mappings from a list of entities and, when more than one entity is given, link the
 * first two with a new association. The second overload clears the mappings of an existing query
 * instead. Name lookups go through GetQuery, which ignores case, and every write updates
 * LastSelectedQuery.
 */
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.DomainModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.DatabaseConnector.Extension.Documents
{
    public class MxDatabaseQuery
    {
        /// <summary>
        /// Model used to start transactions and create new query objects; it is also passed on to
        /// the mapping and parameter helpers.
        /// </summary>
        private readonly IModel Model;

        /// <summary>
        /// Connection document whose query list this class edits; all lookups and additions go
        /// through it.
        /// </summary>
        private readonly IDatabaseConnection DatabaseConnectionDocument;

        public MxDatabaseQuery(IModel aModel, IDatabaseConnection aDatabaseConnectionDocument)
        {
            Model = aModel;
            this.DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        /// <summary>
        /// A null aDatabaseQuery means a new query is created and added to the document; otherwise
        /// the given query is changed in place. The name and SQL come from QueryEntityMappingDto,
        /// not from the top-level DTO fields used by the other overload.
        /// </summary>
        public void AddQueryToDocument(IList<IEntity> aEntityList, DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseQuery aDatabaseQuery)
        {
            string queryName = aDatabaseConfigurationDTO.QueryEntityMappingDto.QueryName;

            using (var transaction = Model.StartTransaction("Started"))
            {
                bool isNewQueryMapping = false;

                if (aDatabaseQuery == null)
                {
                    isNewQueryMapping = true;
                    aDatabaseQuery = Model.Create<IDatabaseQuery>();
                }

                BuildDatabaseQuery(queryName, aDatabaseConfigurationDTO.QueryEntityMappingDto.Query, aDatabaseQuery, aDatabaseConfigurationDTO);

                // Stored on the DTO before IsEntityCreationNeeded is called, so the flag is
                // already set on the object that check receives.
                aDatabaseConfigurationDTO.IsNewQueryMapping = isNewQueryMapping;

                if (EntityMappingUtils.IsEntityCreationNeeded(aDatabaseConfigurationDTO))
                {
                    // Removes every existing mapping by iterating a copy, so the removals do not
                    // change the sequence being walked.
                    aDatabaseQuery.GetTableMappings().ToList().ForEach(t => aDatabaseQuery.RemoveTableMapping(t));

                    // Keys are entity names, and ToDictionary throws if two entities in the list
                    // share a name.
                    var entities = aEntityList.ToDictionary(entity => entity.Name, entity => entity);
                    var mxTableMapping = new MxTableMapping(this.Model);
                    foreach (var entityMappingDto in aDatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList)
                    {
                        // Mapping DTOs whose entity name is not in the list are skipped without
                        // error.
                        if (entities.TryGetValue(entityMappingDto.EntityName, out var entity))
                        {
                            var tableMapping = mxTableMapping.GetTableMapping(entity, entityMappingDto);
                            aDatabaseQuery.AddTableMapping(tableMapping);
                        }
                    }

                    // With a single entity no association is made; with two or more, only the
                    // first two take part.
                    if (aEntityList.Count > 1)
                    {
                        SetAssociationForCallables(aDatabaseConfigurationDTO.QueryEntityMappingDto, aEntityList);
                    }
                }

                if (isNewQueryMapping)
                {
                    DatabaseConnectionDocument.AddQuery(aDatabaseQuery);
                }

                DatabaseConnectionDocument.LastSelectedQuery = aDatabaseQuery.QualifiedName;
                transaction.Commit();
            }
        }

        /// <summary>
        /// Adds an association from the second entity to the first, named by EntityAssociationName,
        /// and reports a clash as error code E010 through MxSaveEntityException.
        /// </summary>
        private void SetAssociationForCallables(QueryEntityMappingDto queryEntityMappingDto, IList<IEntity> aEntityList)
        {
            var fromEntity = aEntityList[1];
            var toEntity = aEntityList[0];
            // The module is derived from the connection document's qualified name, so name clashes
            // are checked only within that module.
            var moduleName = DocumentUtils.GetModuleName(DatabaseConnectionDocument.QualifiedName.FullName);
            var module = ModelUtils.GetModule(Model, moduleName);
            TranslationMessageDto translationMessageDto = new TranslationMessageDto();
            translationMessageDto.MessageCode = "E010";
            translationMessageDto.MessageData.Add("associationName", queryEntityMappingDto.EntityAssociationName);
            // Checks for a clash up front so the error is raised before the model is changed.
            if (ModelUtils.CheckIfNameAlreadyInUse(queryEntityMappingDto.EntityAssociationName, module))
            {
                throw new MxSaveEntityException(MessageUtils.JoinWithComma("E010", queryEntityMappingDto.EntityAssociationName), translationMessageDto);
            }

            try
            {
                fromEntity.AddAssociation(toEntity).Name = queryEntityMappingDto.EntityAssociationName;
            }
            catch (Exception ex)
            {
                // The platform's name-validation failure is recognised only by this exact message
                // text and is then reported as the same E010 error.
                if (ex.Message.Equals("Name is not valid or is not unique"))
                {
                    throw new MxSaveEntityException(MessageUtils.JoinWithComma("E010", queryEntityMappingDto.EntityAssociationName), translationMessageDto);
                }
            }
        }

        /// <summary>
        /// Takes the name and SQL from the top-level DTO fields. The uniqueness check runs before
        /// the transaction opens, so a duplicate name throws before anything is changed.
        /// </summary>
        public void AddQueryToDocument(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            var databaseQueryType = GetQuery(aDatabaseConfigurationDTO.QueryName);
            // Captured before databaseQueryType is replaced by a newly created query, so it still
            // records whether the query existed.
            var isNewDatabaseQuery = databaseQueryType == null;
            DatabaseQueryUtils.ValidateUniqueQueryNameOrThrow(aDatabaseConfigurationDTO, databaseQueryType);

            using (var transaction = Model.StartTransaction("Started"))
            {
                if (databaseQueryType == null)
                {
                    databaseQueryType = Model.Create<IDatabaseQuery>();
                }

                BuildDatabaseQuery(aDatabaseConfigurationDTO.QueryName, aDatabaseConfigurationDTO.Query, databaseQueryType, aDatabaseConfigurationDTO);

                // New queries are only added to the document; table mappings are cleared only for
                // queries that already existed.
                if (isNewDatabaseQuery)
                {
                    DatabaseConnectionDocument.AddQuery(databaseQueryType);
                }
                else if (databaseQueryType.GetTableMappings().Count > 0)
                {
                    // remove table mappings when update operation is performed since columns can change
                    foreach (var tableMapping in databaseQueryType.GetTableMappings())
                    {
                        databaseQueryType.RemoveTableMapping(tableMapping);
                    }
                }

                DatabaseConnectionDocument.LastSelectedQuery = databaseQueryType.QualifiedName;
                transaction.Commit();
            }
        }

        /// <summary>
        /// Shared by both AddQueryToDocument overloads. QueryType is stored as the enum's integer
        /// value.
        /// </summary>
        private void BuildDatabaseQuery(string aQueryName, string aQuery, IDatabaseQuery aDatabaseQuery, DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            aDatabaseQuery.Name = aQueryName;
            aDatabaseQuery.Query = aQuery;
            aDatabaseQuery.QueryType = (int)aDatabaseConfigurationDTO.QueryType;

            var mxQueryParameter = new MxQueryParameter(this.Model);
            mxQueryParameter.AddParametersToQuery(aDatabaseConfigurationDTO, aDatabaseQuery);
        }

        /// <summary>
        /// Returns false without opening a transaction when no query matches; on removal it also
        /// clears LastSelectedQuery.
        /// </summary>
        public bool RemoveQueryFromDocument(string aQueryName)
        {
            var query = GetQuery(aQueryName);
            if (query != null)
            {
                using (var transaction = Model.StartTransaction("Started"))
                {
                    DatabaseConnectionDocument.RemoveQuery(query);
                    DatabaseConnectionDocument.LastSelectedQuery = null;
                    transaction.Commit();
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Fails with E011 when the new name matches any query ignoring case, including the query
        /// being renamed, so renaming "orders" to "Orders" returns false.
        /// </summary>
        public bool EditQueryName(string aNewQueryName, string aExistingQueryName, ResultDto aResultDTO)
        {
            if (GetQuery(aNewQueryName) != null)
            {
                TranslationMessageDto translationMessageDto = new TranslationMessageDto();
                translationMessageDto.MessageCode = "E011";
                translationMessageDto.MessageData.Add("queryName", aNewQueryName);
                aResultDTO.TranslationMessageData = translationMessageDto;
                return false;
            }

            var query = GetQuery(aExistingQueryName);

            // Using declaration: the transaction is disposed when the method returns, after
            // Commit.
            using var transaction = Model.StartTransaction("Started");

            // When no query has the existing name, an empty query is created and added under the
            // new name instead.
            if (query == null)
            {
                query = Model.Create<IDatabaseQuery>();
                DatabaseConnectionDocument.AddQuery(query);
            }

            query.Name = aNewQueryName;
            DatabaseConnectionDocument.LastSelectedQuery = query.QualifiedName;
            transaction.Commit();

            return true;
        }

        /// <summary>
        /// Returns the first query whose name matches ignoring case, or null when none does.
        /// </summary>
        internal IDatabaseQuery? GetQuery(string aQueryName)
        {
            return DatabaseConnectionDocument.GetQueries().FirstOrDefault(queryName => string.Equals(aQueryName, queryName.Name, StringComparison.OrdinalIgnoreCase));
        }
    }
}
