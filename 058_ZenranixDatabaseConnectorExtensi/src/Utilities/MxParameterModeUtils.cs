/*
 * Converts parameter modes in both directions between the model's callable parameter modes and the
 * library's query parameter modes.
 */
using Zenranix.DatabaseConnector.Library.Enums;
using Zenranix.StudioPro.ExtensionsAPI.Model.DatabaseConnector;

namespace Zenranix.DatabaseConnector.Extension.Utilities
{
    public static class MxParameterModeUtils
    {
        public static QueryParameterMode GetParameterMode(CallableParameterModes aParameterMode)
        {
            switch (aParameterMode)
            {
                case CallableParameterModes.RetVal:
                    return QueryParameterMode.ReturnValue;
                case CallableParameterModes.In:
                    return QueryParameterMode.Input;
                case CallableParameterModes.Inout:
                    return QueryParameterMode.InputOutput;
                // Any mode not listed, including Out, maps to Output, so an unexpected value is
                // never rejected.
                default:
                    return QueryParameterMode.Output;
            }
        }

        /// <summary>
        /// Reverse mapping: anything other than ReturnValue, Input or InputOutput becomes Out. The
        /// two methods therefore round-trip for the four shared modes.
        /// </summary>
        public static CallableParameterModes GetParameterMode(QueryParameterMode aMode)
        {
            return aMode switch
            {
                QueryParameterMode.ReturnValue => CallableParameterModes.RetVal,
                QueryParameterMode.Input => CallableParameterModes.In,
                QueryParameterMode.InputOutput => CallableParameterModes.Inout,
                _ => CallableParameterModes.Out
            };
        }
    }
}
