/*
 * Collects an operation's outcome: messages, schema metadata, query list, result set, row counts,
 * duration, a query-entity mapping and translation data.
 */
using System.Collections.Generic;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class ResultDto
    {
        public string Message { get; set; } = string.Empty;

        public string Title { get; set; } = string.Empty;

        public string DefaultSchema { get; set; } = string.Empty;

        public string DatabaseProductName { get; set; } = string.Empty;

        public IList<SchemaMetaDataDTO> SchemaMetaDataList { get; set; } = new List<SchemaMetaDataDTO>();

        public List<string> QueryList { get; set; } = new List<string>();

        /// <summary>
        /// IsSuccess starts false while IsConnectionSuccess starts true, so a new result reports a
        /// working connection but no success until set.
        /// </summary>
        public bool IsSuccess { get; set; }

        public bool IsLivePreviewEnabled { get; set; }

        public ActionTypes ActionType { get; set; }

        public bool IsConnectionSuccess { get; set; } = true;

        public string ExceptionMessage { get; set; } = string.Empty;

        /// <summary>
        /// These reference members have no initializer and stay null until assigned, unlike the
        /// lists above, which start empty.
        /// </summary>
        public ResultSetDto Resultset { get; set; }

        public int Duration { get; set; }

        public EntitySuccessDialogDto EntitySuccessDialog { get; set; }

        public int RowsAffected { get; set; }

        public CallableParameterResultDto CallableParameterResult { get; set; }

        public QueryEntityMappingDto QueryEntityMappingDto { get; set; }

        public TranslationMessageDto TranslationMessageData { get; set; }

        public TranslationMessageDto ResultRecordMessageData { get; set; }
    }
}
