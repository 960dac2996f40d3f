/*
 * Exercises the connector's live-preview flow without a running app. A configuration becomes
 * database info, and the factory picks the admin-action consumer for the query type. That consumer
 * calls IRuntimeService, and the factory's response object copies the JSON answer into a
 * ResultDto. RecordingRuntimeService keeps the action name and parameters it receives, so the test
 * can inspect what the app would have been sent, and it answers with a fixed text. The second test
 * feeds answer texts straight to the response factory to cover failures, and checks that an
 * unsupported query type is refused.
 */
using System.Collections.Generic;
using System.Text.Json;
using Xunit;
using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.DatabaseConnector.Library.Exceptions;
using Zenranix.DatabaseConnector.LivePreview.Factory;
using Zenranix.DatabaseConnector.LivePreview.Helper;
using Zenranix.StudioPro.ExtensionsAPI.UI.Services;

namespace Zenranix.DatabaseConnector.Tests
{
    public class LivePreviewTests
    {
        /// <summary>
        /// Test double for the running app: records the preview action called and answers with a
        /// fixed JSON text.
        /// </summary>
        private class RecordingRuntimeService : IRuntimeService
        {
            /// <summary>
            /// Returned on every call and parsed anew each time, so a malformed text only fails
            /// when the action is executed, not at construction.
            /// </summary>
            private readonly string Answer;
            /// <summary>
            /// Overwritten by each call, so ActionName and Parameters hold only the latest call and
            /// stay null until one is made.
            /// </summary>
            public string ActionName;
            public IDictionary<string, string> Parameters;

            public RecordingRuntimeService(string aAnswer)
            {
                Answer = aAnswer;
            }

            public JsonElement? ExecutePreviewAction(string actionName, IDictionary<string, string> parameters)
            {
                ActionName = actionName;
                Parameters = parameters;
                // Always returns a parsed root element and never null, so the consumer always
                // receives an answer.
                return JsonDocument.Parse(Answer).RootElement;
            }
        }

        /// <summary>
        /// A SELECT against server db1, port 5432 and database sales, entered as connection
        /// details, with one STRING parameter {id} whose test value contains a space, so the test
        /// can see how test values are encoded.
        /// </summary>
        private static DatabaseConfigurationDto SelectQuery()
        {
            var configuration = new DatabaseConfigurationDto
            {
                DatabaseType = DatabaseTypes.PostgreSQL,
                CurrentSelection = "connectionDetails",
                ServerName = "db1",
                Port = "5432",
                DatabaseName = "sales",
                UserName = "u",
                Password = "p",
                Query = "select * from orders where id = {id}",
                QueryType = QueryTypes.SELECT
            };
            // Relies on the DTO creating the QueryParameters collection, since Add is called on it
            // directly.
            configuration.QueryParameters.Add(new QueryParameterDto { Name = "id", DataType = "STRING", TestValue = "a b" });
            return configuration;
        }

        [Fact]
        public void SelectQueryRunsThroughThePreviewActionOfTheRunningApp()
        {
            var configuration = SelectQuery();
            // The answer reports success and a two-record result set with a single id column.
            var runtime = new RecordingRuntimeService(
                "{\"ActionStatus\":true,\"IsConnectionSuccess\":true,\"MessageCode\":\"M001\",\"DatabaseProductName\":\"PostgreSQL\"," +
                "\"ResultSet\":{\"ResultRecordCount\":2,\"ColumnMetaDataList\":[{\"Name\":\"id\",\"DataType\":\"STRING\"}]}}");

            var database = new LivePreviewInputProvider(configuration).GetMxDatabaseInfo();
            // The consumer chosen for SELECT runs the preview action through the recording
            // runtime; its return value is what the response factory parses next.
            var answer = MxExecuteCommandLivePreviewFactory.GetExecuteCommandAdminActionConsumer(configuration.QueryType, database, runtime).ExecuteAdminAction();
            var result = new ResultDto();
            MxExecuteCommandLivePreviewFactory.GetExecuteCommandLivePreviewResponse(configuration.QueryType, answer).SetResultProperties(result);

            // The whole request travels in one input_params entry of the parameter dictionary.
            Assert.Equal("preview_ExecuteSelect", runtime.ActionName);
            var input = runtime.Parameters["input_params"];
            // Server, port and database name are joined into the postgresql JDBC form before
            // sending.
            Assert.Contains("jdbc:postgresql://db1:5432/sales", input);
            // The test value "a b" arrives as "a+b", so spaces are form-encoded in the sent input.
            Assert.Contains("\"TestValue\":\"a+b\"", input);
            Assert.True(result.IsSuccess);
            Assert.Equal("PostgreSQL", result.DatabaseProductName);
            Assert.Equal("id", result.Resultset.ColumnMetaDataList[0].Name);
            // The answer carried M001, yet M007 is expected, so the response sets its own record
            // message instead of copying the answer's code.
            Assert.Equal("M007", result.ResultRecordMessageData.MessageCode);
        }

        [Fact]
        public void FailedPreviewCarriesTheErrorCodeOrTheRawMessage()
        {
            // A failed action whose Message is itself JSON with Code and Data is unpacked into
            // TranslationMessageData: E003 becomes the code and the Data object becomes the
            // message map.
            var structured = new ResultDto();
            MxExecuteCommandLivePreviewFactory.GetExecuteCommandLivePreviewResponse(QueryTypes.SELECT,
                    "{\"ActionStatus\":false,\"IsConnectionSuccess\":false,\"Message\":\"{\\\"Code\\\":\\\"E003\\\",\\\"Data\\\":{\\\"table\\\":\\\"orders\\\"}}\"}")
                .SetResultProperties(structured);
            Assert.False(structured.IsSuccess);
            Assert.False(structured.IsConnectionSuccess);
            Assert.Equal("E003", structured.TranslationMessageData.MessageCode);
            Assert.Equal("orders", structured.TranslationMessageData.MessageData["table"]);

            // A Message that is not JSON is kept as the raw exception text for a NONSELECT
            // response.
            var raw = new ResultDto();
            MxExecuteCommandLivePreviewFactory.GetExecuteCommandLivePreviewResponse(QueryTypes.NONSELECT,
                    "{\"ActionStatus\":false,\"IsConnectionSuccess\":true,\"Message\":\"ORA-00942: table or view does not exist\"}")
                .SetResultProperties(raw);
            Assert.Equal("ORA-00942: table or view does not exist", raw.ExceptionMessage);

            // UNKNOWN has no consumer, so the factory throws MxNotSupportedException even though
            // it is handed null database info.
            Assert.Throws<MxNotSupportedException>(() =>
                MxExecuteCommandLivePreviewFactory.GetExecuteCommandAdminActionConsumer(QueryTypes.UNKNOWN, null, new RecordingRuntimeService("{}")));
        }
    }
}
