/*
 * Lists where a suggestion can appear. Each Description holds the text tied to that location.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.ObleVio.View.Analytics
{
    public enum SuggestionLocationType
    {
        [Description("regular_flow")]
        OnRegularFlow,
        [Description("empty_loop")]
        InEmptyLoop,
        [Description("regular_flow_suggestion")]
        OnRegularGhostFlow,
        [Description("error_handler_flow_suggestion")]
        OnErrorHandlerGhostFlow
    }
}
