/*
 * Reads a database connection document back into a DatabaseConfigurationDto. ReadDocument seeds
 * the DTO with the read action and the document name, then ReadDatabaseConfigurationFromDocument
 * parses the database type, reads user name and password, chooses between connection parts and a
 * connection string, and collects the additional properties. Values held in constants are read
 * from the active local run configuration: shared values directly, private ones through the secret
 * manager. Other helpers list query names for the DTO.
 */
using Zenranix.DatabaseConnector.Extension.Configuration;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using static Zenranix.DatabaseConnector.Services.StudioProServices;
using Zenranix.DatabaseConnector.Services.UI;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.Constants;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;
using Zenranix.StudioPro.ExtensionsAPI.Model.Settings;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zenranix.DatabaseConnector.Extension.Documents
{
    public class MxReadDocument
    {
        private readonly IDatabaseConnection DatabaseConnectionDocument;

        public MxReadDocument(IDatabaseConnection aDatabaseConnectionDocument)
        {
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        public DatabaseConfigurationDto ReadDocument()
        {
            DatabaseConfigurationDto databaseConfigurationObject = new DatabaseConfigurationDto
            {
                ActionType = ActionTypes.ReadAction,
                DatabaseDocumentName = DatabaseConnectionDocument.Name
            };

            ReadDatabaseConfigurationFromDocument(databaseConfigurationObject);

            return databaseConfigurationObject;
        }

        public List<string> GetQueryNames()
        {
            var queryList = new List<string>();
            var queries = DatabaseConnectionDocument.GetQueries();
            if (queries.Count > 0)
            {
                foreach (var query in queries)
                {
                    queryList.Add(query.Name);
                }
            }

            return queryList;
        }

        /// <summary>
        /// Returns the constant's name only when the reference is non-null and resolves to a
        /// constant; otherwise returns null.
        /// </summary>
        public static string? GetConstantName(IQualifiedName<IConstant> aConstant)
        {
            string? constantName = null;
            if (aConstant != null && aConstant.Resolve() != null)
            {
                constantName = aConstant.Name;
            }

            return constantName;
        }

        /// <summary>
        /// Looks up the constant in the active configuration by full name. It returns null when the
        /// reference is null or the configuration holds no value for it.
        /// </summary>
        private static string? GetValueForConstantFromActiveConfiguration(IQualifiedName<IConstant> aConstant)
        {
            // The active configuration is fetched before the null check, so it is read even when
            // aConstant is null.
            var currentSelectedConfiguration = StudioProUiServices.LocalRunConfigurationsService.GetActiveConfiguration(ExtensionState.GetInstance.Model);

            if (aConstant != null)
            {
                var state = currentSelectedConfiguration.GetConstantValues().FirstOrDefault(constantValue => constantValue.Constant.FullName == aConstant.FullName);

                if (state != null)
                {
                    // Private values are not stored in the configuration itself; they are fetched
                    // from the secret manager by SecretManagerKey and converted from a secure
                    // string.
                    if (state.SharedOrPrivateValue is IPrivateValue)
                    {
                        return MxAppActiveConfiguration.GetValueFromSecureString(SecretManagerService.GetValue(ExtensionState.GetInstance.Model, state.SecretManagerKey));
                    }
                    else
                    {
                        return ((ISharedValue)state.SharedOrPrivateValue).Value;
                    }
                }
            }

            return null;
        }

        public void ReadDatabaseConfigurationFromDocument(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            // Enum.Parse matches the stored string to a DatabaseTypes member name and throws if
            // there is no such member.
            aDatabaseConfigurationDTO.DatabaseType = (DatabaseTypes)Enum.Parse(typeof(DatabaseTypes), DatabaseConnectionDocument.DatabaseType);

            // Either value may end up null when the constant is unset or has no value in the
            // active configuration.
            aDatabaseConfigurationDTO.UserName = GetValueForConstantFromActiveConfiguration(DatabaseConnectionDocument.UserName);
            aDatabaseConfigurationDTO.Password = GetValueForConstantFromActiveConfiguration(DatabaseConnectionDocument.Password);

            // CurrentSelection records which input form the document uses: "connectionDetails" for
            // host, port and database name, or "connectionString".
            if (DatabaseConnectionDocument.ConnectionInput is IConnectionParts connInput)
            {
                aDatabaseConfigurationDTO.CurrentSelection = "connectionDetails";
                aDatabaseConfigurationDTO.ServerName = connInput.Host;
                aDatabaseConfigurationDTO.Port = connInput.Port.ToString();
                aDatabaseConfigurationDTO.DatabaseName = connInput.DatabaseName;
            }
            else
            {
                aDatabaseConfigurationDTO.CurrentSelection = "connectionString";
                // Any input that is not IConnectionParts is cast to IConnectionString, and the
                // cast throws if it is neither.
                aDatabaseConfigurationDTO.ConnectionString = ((IConnectionString)DatabaseConnectionDocument.ConnectionInput).Value;
            }

            aDatabaseConfigurationDTO.AdditionalConnectionProperties = ReadAdditionalConnectionPropertiesFromDocument();
        }

        /// <summary>
        /// Builds a key-to-value map of the document's additional properties, resolving
        /// constant-backed values through the active configuration. Dictionary.Add throws if a key
        /// appears twice.
        /// </summary>
        public Dictionary<string, AdditionalConnectionPropertyValue> ReadAdditionalConnectionPropertiesFromDocument()
        {
            Dictionary<string, AdditionalConnectionPropertyValue> additionalConnectionProperties = new ();

            foreach (var additionalProperty in DatabaseConnectionDocument.GetAdditionalProperties())
            {
                var key = additionalProperty.Key;
                string? value = string.Empty;

                if (additionalProperty.Value is IValueAsConstant)
                {
                    IValueAsConstant? valueAsConstant = additionalProperty.Value as IValueAsConstant;
                    // A constant-backed property can yield null when the active configuration has
                    // no value for it.
                    value = GetValueForConstantFromActiveConfiguration(valueAsConstant.Value);
                }
                else
                {
                    value = ((IValueAsString)additionalProperty.Value).Value;
                }

                additionalConnectionProperties.Add(key, new AdditionalConnectionPropertyValue
                {
                    Value = value
                });
            }

            return additionalConnectionProperties;
        }

        /// <summary>
        /// Fills only the document name and the query-name list, leaving the other DTO fields as
        /// they are.
        /// </summary>
        public void ReadDatabaseDocumentNameAndQueryNameList(DatabaseConfigurationDto aDatabaseConfigurationDTO)
        {
            aDatabaseConfigurationDTO.DatabaseDocumentName = DatabaseConnectionDocument.Name;
            aDatabaseConfigurationDTO.QueryList = GetQueryNames();
        }
    }
}
