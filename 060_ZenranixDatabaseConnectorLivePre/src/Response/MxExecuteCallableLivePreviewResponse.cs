/*
 * Copies a callable's result set, affected-row count and output parameters into the ResultDto.
 * When no result set came back, it chooses a row-count message instead.
 */
#nullable disable

using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Utilities;

namespace Zenranix.DatabaseConnector.LivePreview.Response;

public class MxExecuteCallableLivePreviewResponse : MxBaseLivePreviewResponse
{
    public CallableResultDto CallableResult { get; set; } = new();

    protected override void SetProperties(ResultDto aResultDTO)
    {
        aResultDTO.Resultset = CallableResult.ResultSet;
        aResultDTO.RowsAffected = CallableResult.RowsAffected;
        // Resultset must be assigned before this call, because the message choice tests it.
        aResultDTO.TranslationMessageData = getTranslationMessageData(aResultDTO);
        aResultDTO.ResultRecordMessageData = DatabaseUtils.GetMessageForResultSet(aResultDTO.Resultset);

        // Output parameters are passed on only when at least one exists; otherwise the ResultDto
        // keeps its previous value.
        if (CallableResult.CallableParameterResult.CallableParameterList.Count > 0)
        {
            aResultDTO.CallableParameterResult = CallableResult.CallableParameterResult;
        }
    }

    private TranslationMessageDto getTranslationMessageData(ResultDto aResultDTO)
    {
        string lsMessageCode = MessageCode;
        int liRowsAffected = CallableResult.RowsAffected;
        TranslationMessageDto loTranslationMessageDto = new();

        if (aResultDTO.Resultset is null && liRowsAffected > 0)
        {
            loTranslationMessageDto.MessageData.Add("count", liRowsAffected.ToString());
            // With no result set, 1 row gives M021 with count 1 and 3 rows give M022 with count 3.
            // With a result set or zero rows, the reply's MessageCode is kept.
            lsMessageCode = liRowsAffected == 1 ? "M021" : "M022";
        }

        loTranslationMessageDto.MessageCode = lsMessageCode;
        return loTranslationMessageDto;
    }
}
