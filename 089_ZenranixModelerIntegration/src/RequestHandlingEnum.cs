/*
 * Lists four ways a request can be built, each with a Description attribute giving its display
 * text.
 */
using System.ComponentModel;

namespace Zenranix.Modeler.Integration
{
    public enum RequestHandlingEnum
    {
        [Description("Export mapping for entire request")]
        Mapping,

        [Description("Simple expressions for each request parameter")]
        Simple,

        [Description("Export mappings for each request parameter")]
        Advanced,

        [Description("Custom request template")]
        Custom
    }
}
