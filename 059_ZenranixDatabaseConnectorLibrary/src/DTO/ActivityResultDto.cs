/*
 * Plain settable carrier for the action's dialog state. Both collections start as empty lists, so
 * a new instance has no null collection unless one is set to null.
 */
using System.Collections.Generic;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.DTO
{
    /// <summary>
    /// The state of the "Query external database" action sent back to its dialog.
    /// </summary>
    public class ActivityResultDto
    {
        public ActionTypes ActionType { get; set; }

        public bool IsSuccess { get; set; }

        public bool IsDarkTheme { get; set; }

        public string DatabaseDocument { get; set; }

        public List<string> QueryList { get; set; } = new List<string>();

        public string LastSelectedQuery { get; set; }

        public QueryTypes QueryType { get; set; }

        /// <summary>
        /// Typed as IList, unlike QueryList, so any list implementation can be assigned.
        /// </summary>
        public IList<QueryParameterDto> QueryParameterDTOList { get; set; } = new List<QueryParameterDto>();

        public bool IsUseReturnValue { get; set; }

        public string OutputVariableName { get; set; }

        public string ReturnType { get; set; }

        public bool IsIncompleteQuery { get; set; }
    }
}
