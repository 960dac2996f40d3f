/*
 * Classifies where a suggestion point sits. Each value carries a Description attribute with its
 * snake_case text, which can be read back through reflection.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.ObleVio.MicroflowAssist.View.Analytics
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
