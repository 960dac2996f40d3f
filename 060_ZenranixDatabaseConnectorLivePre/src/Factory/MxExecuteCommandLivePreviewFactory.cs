/*
 * Maps a query type to a matching pair of types. One method builds the consumer that runs the
 * preview action, and the other reads that action's raw JSON reply into the response class for the
 * same type. Callers must pass the same QueryTypes value to both methods, so the JSON is read with
 * the shape that action returns.
 */
#nullable disable

using Zenranix.DatabaseConnector.LivePreview.Consumer;
using Zenranix.DatabaseConnector.LivePreview.Response;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.Library.Utilities;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.LivePreview.Factory;

public static class MxExecuteCommandLivePreviewFactory
{
    public static MxBaseAdminActionConsumer
        GetExecuteCommandAdminActionConsumer(QueryTypes aQueryType, MxDatabaseDto aMxDatabase,
            IRuntimeService aRuntimeService)
    {
        // Query, Statement and Callable are the only values handled; any other value throws
        // MxNotSupportedException before any runtime call is made.
        return aQueryType switch
        {
            QueryTypes.Query => new MxExecuteQueryAdminActionConsumer(aMxDatabase, aRuntimeService),
            QueryTypes.Statement => new MxExecuteStatementAdminActionConsumer(aMxDatabase, aRuntimeService),
            QueryTypes.Callable => new MxExecuteCallableAdminActionConsumer(aMxDatabase, aRuntimeService),
            _ => throw new MxNotSupportedException()
        };
    }

    public static MxBaseLivePreviewResponse GetExecuteCommandLivePreviewResponse(QueryTypes aQueryType,
        string aResultJson)
    {
        // The result string is expected to be the reply text returned by ExecuteAdminAction on the
        // consumer built for the same type.
        return aQueryType switch
        {
            QueryTypes.Query => JsonUtils.DeserializeObject
                <MxExecuteQueryLivePreviewResponse>(aResultJson),
            QueryTypes.Statement => JsonUtils.DeserializeObject
                <MxExecuteStatementLivePreviewResponse>(aResultJson),
            QueryTypes.Callable => JsonUtils.DeserializeObject
                <MxExecuteCallableLivePreviewResponse>(aResultJson),
            _ => throw new MxNotSupportedException()
        };
    }
}
