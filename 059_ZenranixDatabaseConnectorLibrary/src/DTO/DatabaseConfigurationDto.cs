using System.Collections.Generic;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// A message from the connection wizard or the document editor: the connection settings of
    /// the document, the query being edited and the action to run. Dictionaries and lists start
    /// empty, never null.
    /// </summary>
    public class DatabaseConfigurationDto
    {
        public ActionTypes ActionType { get; set; }

        public DatabaseTypes DatabaseType { get; set; }

        /// <summary>
        /// "connectionDetails" (server, port, database) or "connectionString" (a typed JDBC URL).
        /// </summary>
        public string CurrentSelection { get; set; }

        public string ServerName { get; set; }

        public string Port { get; set; }

        public string DatabaseName { get; set; }

        public string ConnectionString { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public Dictionary<string, string> ConnectionStringProperties { get; set; } = new Dictionary<string, string>();

        public Dictionary<string, AdditionalConnectionPropertyValue> AdditionalConnectionProperties { get; set; } = new Dictionary<string, AdditionalConnectionPropertyValue>();

        public List<string> UnrecognisedConnectionStringProperties { get; set; } = new List<string>();

        public string DatabaseDocumentName { get; set; }

        public TranslationMessageDto ConstantsSaveMessage { get; set; }

        public bool IsDarkTheme { get; set; }

        public bool IsModuleOrJavaActionPresent { get; set; }

        public bool IsDialogClosedOnSave { get; set; }

        public string UrlKey { get; set; }

        public string QueryName { get; set; }

        public string ExistingQueryName { get; set; }

        public string Query { get; set; }

        public QueryTypes QueryType { get; set; }

        public List<QueryParameterDto> QueryParameters { get; set; } = new List<QueryParameterDto>();

        public List<string> QueryList { get; set; } = new List<string>();

        public bool IsNewQueryMapping { get; set; }

        public QueryEntityMappingDto QueryEntityMappingDto { get; set; }

        public EntityPreviewColumnResultDto EntityPreviewColumnResult { get; set; } = new EntityPreviewColumnResultDto();
    }
}
