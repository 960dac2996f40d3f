/*
 * Query text, query type as a string, and parameters, fixed at construction. The constructor
 * stores the arguments unchecked, so null stays null and the list is the caller's own instance.
 */
using System.Collections.Generic;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class QueryDetailsDto
    {
        public string Query { get; }

        public string QueryType { get; }

        public List<QueryParameterDto> QueryParameters { get; }

        public QueryDetailsDto(string aQuery, string aQueryType, List<QueryParameterDto> aQueryParameters)
        {
            Query = aQuery;
            QueryType = aQueryType;
            QueryParameters = aQueryParameters;
        }
    }
}
