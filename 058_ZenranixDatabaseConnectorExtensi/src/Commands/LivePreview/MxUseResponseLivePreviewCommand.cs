/*
 * Turns a live preview response into a query-to-entity mapping for the given database connection
 * document, without calling the runtime. Execute first derives the mapping from the configuration
 * and stores it on the configuration DTO. This order matters because
 * MxUseResponseService.PrepareQueryEntityMapping reads the mapping from there and compares it with
 * any existing query of the same name.
 */
using Zenranix.DatabaseConnector.Extension.Commands.Service;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.LivePreview.Helper;
using Zenranix.StudioPro.ExtensionsAPI.Model;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Commands.LivePreview;

public class MxUseResponseLivePreviewCommand : MxCommandBase
{
    private readonly IDatabaseConnection DatabaseConnectionDocument;
    private readonly IModel Model;

    public MxUseResponseLivePreviewCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO,
        IDatabaseConnection aDatabaseConnectionDocument) : this(aDatabaseConfigurationDTO, aDatabaseConnectionDocument,
        ExtensionState.GetInstance.Model)
    {
    }

    public MxUseResponseLivePreviewCommand(DatabaseConfigurationDto aDatabaseConfigurationDTO,
        IDatabaseConnection aDatabaseConnectionDocument, IModel aModel) : base(aDatabaseConfigurationDTO)
    {
        ResultDTO.ActionType = ActionTypes.USE_RESPONSE;
        DatabaseConnectionDocument = aDatabaseConnectionDocument;
        Model = aModel;
    }

    public override void Execute()
    {
        DatabaseConfigurationDTO.QueryEntityMappingDto =
            LivePreviewUseResponseUtils.GetQueryEntityMapping(DatabaseConfigurationDTO);

        ResultDTO.QueryEntityMappingDto = MxUseResponseService.PrepareQueryEntityMapping(Model,
            DatabaseConfigurationDTO, DatabaseConnectionDocument);
        // Success is set only after the service returns, so an exception from either step leaves
        // IsSuccess as it was.
        ResultDTO.IsSuccess = true;
    }
}
