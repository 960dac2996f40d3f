using Zenranix.DatabaseConnector.Library.DTO;
using Zenranix.DatabaseConnector.Library.Enums;

namespace Zenranix.DatabaseConnector.Library.Utilities
{
    public class ActionUtils
    {
        /// <summary>
        /// In any case of this is executeQuery is called then either there is some error reported.
        /// But either way as per the interface executeQuery either get some results or errors so
        /// for cases where it is not known if the query is parameterized or unparameterized we use
        /// this UnKnown action type
        /// </summary>
        public static ResultDto GetUnknownResult()
        {
            // Success is reported because the type of query is unknown here; errors are reported
            // elsewhere.
            return new ResultDto { IsSuccess = true, ActionType = ActionTypes.UnKnown };
        }
    }
}
