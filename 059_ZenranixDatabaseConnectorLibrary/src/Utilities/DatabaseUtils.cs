/*
 * Builds the translatable result-count message for a result set, or returns null when there is no
 * result set.
 */
using Zenranix.DatabaseConnector.Library.DTO;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public static class DatabaseUtils
    {
        public static TranslationMessageDto GetMessageForResultSet(ResultSetDto aResultSet)
        {
            if (aResultSet == null)
            {
                return null;
            }
            var aMessageData = new TranslationMessageDto();
            var totalRecordsReceived = aResultSet.ResultRecordCount;
            // Counts above 100 report a cap of 100 plus the true total, so 250 records give M008
            // with count 100 and totalCount 250.
            if (totalRecordsReceived > 100)
            {
                aMessageData.MessageCode = "M008";
                aMessageData.MessageData.Add("count", 100.ToString());
                aMessageData.MessageData.Add("totalCount", totalRecordsReceived.ToString());
            }
            else
            {
                // Zero or one record gives M006, and two to 100 records give M007.
                aMessageData.MessageCode = totalRecordsReceived <= 1 ? "M006" : "M007";
                aMessageData.MessageData.Add("count", totalRecordsReceived.ToString());
            }

            return aMessageData;
        }
    }
}
