/*
 * Saves a database connection's settings into the model in two steps. First, each connection
 * setting becomes a constant in the connection's module and a value in the active app
 * configuration. Then MxUpdateDocument writes the configuration DTO to the connection document.
 * The JDBC connection string, username, password and additional connection properties are handled
 * in that order. The password is skipped under key-pair authentication, and additional properties
 * of value type None are skipped. On return the result carries M009 as both its title and its
 * translation message code.
 */
using Zenranix.DatabaseConnector.Extension.Configuration;
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library;
using Zenranix.DatabaseConnector.Library.Builder;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    /// <summary>
    /// Save command.
    /// </summary>
    public class MxSaveCommand : MxCommandBase
    {
        readonly IDatabaseConnection DatabaseConnectionDocument;

        /// <summary>
        /// MxSaveCommand constructor to save database connection data in model.
        /// </summary>
        /// <param name="aDatabaseConfigurationDTO"></param>
        /// <param name="aDatabaseConnectionDocument"></param>
        public MxSaveCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.Save;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        /// <summary>
        /// This method save the data to document.
        /// </summary>
        public override void Execute()
        {
            // Constants are written before the document update, so if any constant step throws,
            // UpdateDocuments is not reached and the result is not marked successful.
            SaveConstants();

            MxUpdateDocument mxUpdateDocument = new(ExtensionState.GetInstance.Model, DatabaseConnectionDocument);
            mxUpdateDocument.UpdateDocuments(DatabaseConfigurationDTO);
            ResultDTO.Title = "M009";
            ResultDTO.IsSuccess = true;

            ResultDTO.TranslationMessageData = new TranslationMessageDto
            {
                MessageCode = "M009"
            };

        }

        /// <summary>
        /// Save constants.
        /// </summary>
        private void SaveConstants()
        {
            string connectionString = JdbcConnectionStringBuilder.BuildJDBCConnectionString(DatabaseConfigurationDTO);
            // The module is taken from the document's full qualified name, so the constants are
            // created in the module that owns the connection document.
            string moduleName = DocumentUtils.GetModuleName(DatabaseConnectionDocument.QualifiedName.FullName);
            ConstantDocument constantDocument = new(ExtensionState.GetInstance.Model, moduleName);
            MxAppActiveConfiguration appActiveConfiguration = new(DatabaseConnectionDocument, moduleName);
            // Each constant is created with an empty value, and the real value goes to the active
            // configuration instead. The last argument to AddConstantToActiveConfiguration is
            // false for plain values and true for the password and for Secret-typed properties.
            constantDocument.CreateConstant("DBSource", string.Empty, DatabaseConnectionDocument);
            appActiveConfiguration.AddConstantToActiveConfiguration("DBSource", connectionString, false);
            constantDocument.CreateConstant("DBUsername", string.Empty, DatabaseConnectionDocument);
            appActiveConfiguration.AddConstantToActiveConfiguration("DBUsername", DatabaseConfigurationDTO.UserName, false);
            // When the additional connection properties indicate key-pair authentication, neither
            // a DBPassword constant nor a configuration value is written.
            if (!ConnectionStringParameters.IsKeyPairAuthentication(DatabaseConfigurationDTO.AdditionalConnectionProperties))
            {
                constantDocument.CreateConstant("DBPassword", string.Empty, DatabaseConnectionDocument);
                appActiveConfiguration.AddConstantToActiveConfiguration("DBPassword", DatabaseConfigurationDTO.Password, true);
            }
            // Each property's key is used as the constant name. For example, a property of value
            // type Secret gets a constant named by its key and a configuration value with the flag
            // true, while a property of type None gets neither.
            foreach (var keyValue in DatabaseConfigurationDTO.AdditionalConnectionProperties)
            {
                var additionalConnectionPropertyValue = keyValue.Value;
                if (additionalConnectionPropertyValue.ValueType != AdditionalConnectionPropertyValueTypes.None)
                {
                    constantDocument.CreateConstant(keyValue.Key, string.Empty, DatabaseConnectionDocument);
                    var isSecret = additionalConnectionPropertyValue.ValueType == AdditionalConnectionPropertyValueTypes.Secret;
                    appActiveConfiguration.AddConstantToActiveConfiguration(keyValue.Key, additionalConnectionPropertyValue.Value, isSecret);
                }
            }
        }
    }
}
