/*
 * Saves an entity built from the configuration's query-to-entity mapping into the domain model of
 * the module that owns the connection document. It then reports the document's current query
 * names, plus either details for an entity success dialog or message M003. The module name starts
 * as the document's own module and is replaced by the module parsed from a reused entity name when
 * one can be extracted.
 */
using Zenranix.DatabaseConnector.Extension.Documents;
using Zenranix.DatabaseConnector.Extension.EntityMapping;
using Zenranix.DatabaseConnector.Extension.Utilities;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    public class MxCreateEntityMappingCommand : MxCommandBase
    {
        private readonly IDatabaseConnection DatabaseConnectionDocument;

        public MxCreateEntityMappingCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.CREATE_ENTITY;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        public override void Execute()
        {
            // The module is taken from the document's full qualified name, so the document must
            // not be null here.
            var moduleName = DocumentUtils.GetModuleName(DatabaseConnectionDocument.QualifiedName.FullName);
            var entity = new MxSaveEntity(ExtensionState.GetInstance.Model, moduleName, DatabaseConfigurationDTO);
            entity.SaveEntityIntoDomainModel(false, DatabaseConnectionDocument);
            // Query names are reread from the document after the save, so the result lists what
            // the document now holds.
            ResultDTO.QueryList = new MxReadDocument(DatabaseConnectionDocument).GetQueryNames();
            ResultDTO.IsSuccess = true;
            if (EntityMappingUtils.IsEntityCreationNeeded(DatabaseConfigurationDTO))
            {
                // When the reused entity name yields no entity and module pair, the dialog keeps
                // the document's own module.
                EntityModuleDto entityAndModuleName = MxRegularExpressionsUtils.ExtractEntityAndModule(DatabaseConfigurationDTO.QueryEntityMappingDto.ReuseEntityName);
                if (entityAndModuleName != null)
                {
                    moduleName = entityAndModuleName.ModuleName;
                }
                PrepareDetailsForEntitySuccessDialog(moduleName);
            }
            else
            {
                // When no entity needs creating, a message code takes the place of the dialog,
                // which is cleared.
                ResultDTO.TranslationMessageData = new TranslationMessageDto() { MessageCode = "M003" };
                ResultDTO.EntitySuccessDialog = null;
            }
        }

        private void PrepareDetailsForEntitySuccessDialog(string aModuleName)
        {
            EntitySuccessDialogDto entitySuccessDialog = new EntitySuccessDialogDto()
            {
                ModuleName = aModuleName,
                EntityName = EntityMappingUtils.GetEntityName(DatabaseConfigurationDTO.QueryEntityMappingDto.EntityMappingDtoList),
                DocumentName = DatabaseConnectionDocument.Name,
                QueryName = DatabaseConfigurationDTO.QueryEntityMappingDto.QueryName
            };
            ResultDTO.EntitySuccessDialog = entitySuccessDialog;
        }
    }
}
