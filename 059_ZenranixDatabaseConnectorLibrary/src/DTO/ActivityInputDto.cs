using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// A message from the "Query external database" action dialog.
    /// </summary>
    public class ActivityInputDto
    {
        public ActionTypes ActionType { get; set; }

        public string DatabaseDocumentName { get; set; }

        public string QueryName { get; set; }

        public bool IsUseReturnValue { get; set; }

        public string OutputVariable { get; set; }

        public QueryParameterDto QueryParameter { get; set; }
    }
}
