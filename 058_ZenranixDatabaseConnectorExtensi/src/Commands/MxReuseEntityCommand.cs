using Zenranix.DatabaseConnector.Extension.Commands.Service;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands
{
    /// <summary>
    /// Command to get query data of reused entity.
    /// </summary>
    public class MxReuseEntityCommand : MxCommandBase
    {
        readonly IDatabaseConnection DatabaseConnectionDocument;

        /// <summary>
        /// MxReuseEntityCommand constructor to get query data of reused entity.
        /// </summary>
        /// <param name="aDatabaseConfigurationDTO"></param>
        /// <param name="aDatabaseConnectionDocument"></param>
        public MxReuseEntityCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO, IDatabaseConnection aDatabaseConnectionDocument) : base(aDatabaseConfigurationDTO)
        {
            ResultDTO.ActionType = ActionTypes.ReuseEntity;
            DatabaseConnectionDocument = aDatabaseConnectionDocument;
        }

        /// <summary>
        /// This method get a query data of reused entity from model and return as JSON string.
        /// </summary>
        public override void Execute()
        {
            MxReuseEntityService mxReuseEntityService = new(DatabaseConfigurationDTO);

            // Throws MxNotFoundException with E007 when the entity cannot be found, so no mapping
            // is set and IsSuccess stays unset.
            EntityMappingDto reusedEntityMappingDto = mxReuseEntityService.GetReusedEntityMetadata(DatabaseConnectionDocument);
            // The reused entity's attributes are merged into the first entity mapping of the
            // incoming query data.
            ResultDTO.QueryEntityMappingDto = mxReuseEntityService.GetUpdatedEntityMapping(reusedEntityMappingDto);
            ResultDTO.IsSuccess = true;
        }
    }
}
