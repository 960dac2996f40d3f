/*
 * On success, passes the default schema and the schema metadata list to the ResultDto under the
 * same code M001 that the connection test uses. The list instance itself is handed over rather
 * than copied.
 */
#nullable disable

using System.Collections.Generic;
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.LivePreview.Response;

public class MxGetSchemaLivePreviewResponse : MxBaseLivePreviewResponse
{
    public string DefaultSchema { get; set; } = string.Empty;
    public List<SchemaMetaDataDTO> SchemaMetaDataList { get; } = [];

    protected override void SetProperties(ResultDto aResultDTO)
    {
        const string lsTestConnectionSuccessMessage = "M001";

        aResultDTO.TranslationMessageData = new()
        {
            MessageCode = lsTestConnectionSuccessMessage
        };

        aResultDTO.DefaultSchema = DefaultSchema;
        aResultDTO.SchemaMetaDataList = SchemaMetaDataList;
    }
}
