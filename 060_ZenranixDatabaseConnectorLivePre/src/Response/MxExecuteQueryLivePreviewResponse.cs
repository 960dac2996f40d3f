/*
 * On success, passes the query's result set and the reply's message code into the ResultDto. It
 * also adds a record message built from that same result set.
 */
#nullable disable

using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Utilities;

namespace Zenranix.DatabaseConnector.LivePreview.Response;

public class MxExecuteQueryLivePreviewResponse : MxBaseLivePreviewResponse
{
    public ResultSetDto ResultSet { get; set; }

    protected override void SetProperties(ResultDto aResultDTO)
    {
        aResultDTO.Resultset = ResultSet;
        aResultDTO.TranslationMessageData = new()
        {
            MessageCode = MessageCode
        };

        aResultDTO.ResultRecordMessageData = DatabaseUtils.GetMessageForResultSet(aResultDTO.Resultset);
    }
}
