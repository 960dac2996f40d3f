/*
 * A query with its name, type and parameters, plus how its results map to entities: mapping list,
 * association name, entity list and a reused entity name. Strings and collections start empty.
 */
using System.Collections.Generic;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    public class QueryEntityMappingDto
    {
        private string query = string.Empty;

        public bool IsDMLToSelect { get; set; }

        public string Query { get; set; } = string.Empty;

        public string QueryName { get; set; } = string.Empty;

        /// <summary>
        /// Starts as UNKNOWN, which the enum also names Inferred.
        /// </summary>
        public QueryTypes QueryType { get; set; } = QueryTypes.UNKNOWN;

        public IList<QueryParameterDto> QueryParameterDTOList { get; set; } = new List<QueryParameterDto>();

        public bool IsAssociationChanged { get; set; }

        public IList<EntityMappingDto> EntityMappingDtoList { get; set; } = new List<EntityMappingDto>();

        public string EntityAssociationName { get; set; } = string.Empty;

        public IList<string> EntityList { get; set; } = new List<string>();

        public string ReuseEntityName { get; set; } = string.Empty;
    }
}
