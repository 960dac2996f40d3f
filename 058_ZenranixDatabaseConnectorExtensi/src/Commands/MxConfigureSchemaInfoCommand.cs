/*
 * Copies one additional connection property, read from the incoming configuration under the key
 * ByodQueryBasedNamespace, onto the database connection document through the additional-property
 * service, and marks the result as a schema-info configuration.
 */
using Zenranix.DatabaseConnector.Extension.Services;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    public class MxConfigureSchemaInfoCommand : MxCommandBase
    {
        private readonly IDatabaseConnection DatabaseConnectionDocument;

        public MxConfigureSchemaInfoCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.CONFIGURE_SCHEMA_INFO;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        public override void Execute()
        {
            // Without a document nothing is written and IsSuccess keeps its initial value.
            if (DatabaseConnectionDocument == null)
            {
                return;
            }
            // The value found under the key is written to the document under the same key, through
            // a service built on the current model.
            DatabaseConfigurationDTO.AdditionalConnectionProperties.TryGetValue(
                "ByodQueryBasedNamespace", out AdditionalConnectionPropertyValue valueOfProperty);
            var additionalPropertyDocument = new MxAdditionalPropertyService(DatabaseConnectionDocument, ExtensionState.GetInstance.Model);
            additionalPropertyDocument.CreateOrUpdateProperty("ByodQueryBasedNamespace", valueOfProperty.Value);
            ResultDTO.IsSuccess = true;
        }
    }
}
